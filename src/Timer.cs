/*
 * Race stopwatch driven by static events. Other scripts call the Send methods, and each enabled
 * Timer starts, stops or resets its Stopwatch. While running, every physics step writes the
 * elapsed time into the static timeValue as minutes:seconds:milliseconds. Starting is refused
 * before the race starts or after it ends.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public static string timeValue = string.Empty;
    public delegate void Action();
    public static Action startTimerEvent;
    public static Action stopTimerEvent;
    public static Action resetTimerEvent;

    /// <summary>
    /// Keeps the first Timer to wake. Later ones leave it unchanged but still subscribe to the
    /// events.
    /// </summary>
    public static Timer Instance;

    TimeSpan totaltime;
    Stopwatch stopwatchP = new Stopwatch();

    private void Awake()
    {
        if (Instance == null)
            Instance = this;
    }

    void OnEnable(){
        startTimerEvent += StartTimer;
        stopTimerEvent += StopTimer;
        resetTimerEvent += ResetTimer;

        // The clock pauses with the settings panel and resumes when it closes, while the race runs.
        SettingsPanel.openSettingEvent += StopTimer;
        SettingsPanel.closeSettingEvent += StartTimer;
        GameManager.raceOverEvent += StopTimer;
    }

    void OnDisable() {
        startTimerEvent -= StartTimer;
        stopTimerEvent -= StopTimer;
        resetTimerEvent -= ResetTimer;

        SettingsPanel.openSettingEvent -= StopTimer;
        SettingsPanel.closeSettingEvent -= StartTimer;
        GameManager.raceOverEvent -= StopTimer;
    }

    private void FixedUpdate(){
        if (stopwatchP.IsRunning){
            // Minutes is the TimeSpan component (0–59), so after an hour the display wraps: 61
            // minutes reads 01.
            totaltime = stopwatchP.Elapsed;
            // Milliseconds are padded to three digits, so 5 ms reads "005" and 345 ms "345".
            timeValue = string.Format("{0}:{1}:{2}", totaltime.Minutes.ToString("00"), totaltime.Seconds.ToString("00"), totaltime.Milliseconds.ToString("000"));
        }
    }

    void StartTimer(){
        if (GameManager.IsStartRace && !GameManager.IsRaceOver)
            stopwatchP.Start();
    }

    /// <summary>
    /// Stop keeps the elapsed time, so the next start continues from it; only ResetTimer zeroes it.
    /// </summary>
    void StopTimer(){
        stopwatchP.Stop();
    }

    void ResetTimer() {
        stopwatchP.Reset();
    }

    /// <summary>
    /// Does nothing when no Timer is enabled, because the event then has no subscribers.
    /// </summary>
    public static void SendStartTimerEvent() {
        if (startTimerEvent != null) startTimerEvent();
    }

    public static void SendStopTimerEvent() {
        if (stopTimerEvent != null) stopTimerEvent();
    }

    public static void SendResetTimerEvent() {
        if (resetTimerEvent != null) resetTimerEvent();
    }
}
