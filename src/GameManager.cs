/*
 * Runs a race scene from spawning to the finish. Once global init is done, the spawn manager is
 * initialised, and its loadingRaceEvent calls Init. Init spawns the player and bots, refreshes the
 * standings table and starts a timed coroutine. That coroutine starts the engines, sets the static
 * IsStartRace flag, raises startRaceEvent and the timer, and after the race time raises
 * raceOverEvent, which sets IsRaceOver through RaceOver. Pressing Escape with no panels open opens
 * the settings panel and pauses the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class GameManager : SingletonGameObject<GameManager>
{
    public SpawnManager m_SpawnManager;
    public MiniMapManager m_MinimapManager;
    internal int selectedVehicleIndex = 0;
    internal int selectedBehaviorIndex = 0;
    public RCC_CarControllerV3 playerCar;

    public List<RCC_CarControllerV3> allCars;

    public Race currentRace;

    public CinemachineFreeLook freeLookCamera;

    public delegate void Action();
    public static Action startRaceEvent;
    public static Action raceOverEvent = null;
    public bool onlyBot = false;
    /// <summary>
    /// These flags are static, so they survive scene loads; Init resets both for each race.
    /// </summary>
    public static bool IsStartRace;
    public static bool IsRaceOver;
    int timeBeforeStart = 3;
    #region OnEnable OnDisable Start
    private void OnEnable()
    {
        SpawnManager.loadingRaceEvent += Init;
        SettingsPanel.againFromSettingEvent += Again;
        SettingsPanel.toMenuFromSettingEvent += ToMenu;
        BackManager.backKeyEvent += OpenSettings;
        raceOverEvent += RaceOver;
    }
    private void OnDisable()
    {
        SpawnManager.loadingRaceEvent -= Init;
        SettingsPanel.againFromSettingEvent -= Again;
        SettingsPanel.toMenuFromSettingEvent -= ToMenu;
        BackManager.backKeyEvent -= OpenSettings;
        raceOverEvent -= RaceOver;
        // Removing a handler that was never added has no effect, so this also runs cleanly when
        // Start called Init directly.
        AllSceneManager.allInitEvent -= m_SpawnManager.Init;
    }

    void Start()
    {
        // Covers both orders: if global init has not finished, wait for allInitEvent; otherwise
        // initialise now.
        if (!AllSceneManager.isInit)
        {
            AllSceneManager.allInitEvent += m_SpawnManager.Init;
        }
        else
        {
            m_SpawnManager.Init();
        }
    }
    #endregion

    void Init()
    {
        Cursor.visible = false;
        IsStartRace = false;
        IsRaceOver = false;
        // onlyBot skips the player and, in SpawnAI, spawns only the last car in the list.
        if (!onlyBot)
        {

            SpawnPlayer();
        }
        SpawnAI();
        SingletonGameObject<PlayerTableDisplay>.s_Instance.ChangePlaceOnTable();
        StartRace();
        if (RacemainCharacteristics.GetTypeOfLocation() == typeOfLocation.desert)
        {
            AchievmentsController.UnlockAchievments(0);
        }
    }

    public void SelectVehicle(int index)
    {
        selectedVehicleIndex = index;
    }

    //spawn player vehicle
    public void SpawnPlayer()
    {

        // If any active vehicle found on the scene, disable it first.
        if (RCC_SceneManager.Instance.activePlayerVehicle)
            Destroy(RCC_SceneManager.Instance.activePlayerVehicle.gameObject);

        // Integer Random.Range excludes the upper bound, so the index lies in 0 to count - 1.
        int numberSpawn = Random.Range(0, m_SpawnManager.GetEmptyCountOfSpawnsPoints());
        RCC.SpawnRCC(GaragePanel.currentCarID, m_SpawnManager.GetPlayerSpawnPoint(numberSpawn).position, m_SpawnManager.GetPlayerSpawnPoint(numberSpawn).rotation, true, true, false, false);
        m_MinimapManager.m_MinimapCamera.target = RCC_SceneManager.Instance.activePlayerVehicle;
    }
    /// <summary>
    /// Spawn bot
    /// </summary>
    public void SpawnAI()
    {
        // The count is read once, so the loop runs a fixed number of times even if spawning
        // changes the empty count.
        int countSpawn = m_SpawnManager.GetEmptyCountOfSpawnsPoints();
        for (int i = 0; i < countSpawn; i++)
        {

            int numberCar = Random.Range(0, SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList.Count);
            Transform spawnPoint = m_SpawnManager.InitAISpawnPosition();


            if (onlyBot)
            {
                RCC.SpawnRCC(SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList.Count - 1, spawnPoint.position, spawnPoint.rotation, false, true, false, false);
            }
            else
            {
                RCC.SpawnRCC(numberCar, spawnPoint.position, spawnPoint.rotation, false, true, false, false);
            }
        }
    }
    private void OpenSettings()
    {
        // Pauses physics and timers while settings are open; closing the settings panel, or the
        // loading scene, sets timeScale back to 1.
        Time.timeScale = 0;
        // Pushing the panel onto BackManager makes the next Escape close it instead of raising
        // backKeyEvent again.
        SingletonGameObject<BackManager>.s_Instance.OpenPanel(SingletonGameObject<DashboardDisplay>.s_Instance.m_SettingsPanel);
        SingletonGameObject<DashboardDisplay>.s_Instance.m_SettingsPanel.OpenPanel();
    }
    void Again()
    {
    }
    void ToMenu()
    {
    }
    public void Continue()
    {
        // Closes the top panel through BackManager, which for the settings panel also calls its
        // ClosePanel.
        SingletonGameObject<BackManager>.s_Instance.ClosePanel();
        Cursor.visible = false;
    }
    void StartRace()
    {
        SingletonGameObject<DashboardDisplay>.s_Instance.StartTextAnimation(timeBeforeStart);
        SingletonGameObject<AllSceneManager>.s_Instance._AudioManager.EnableEngineVolume();
        StartCoroutine(IE_StartDelay());
    }
    /// <summary>
    /// Timing example with timeBeforeStart 3: engines start 0.5 s after StartRace with random extra
    /// delays of up to 1.5 s, the race begins 3.5 s later at 4 s, and raceOverEvent fires timeRace
    /// seconds after that. WaitForSeconds uses scaled time, so the pause in OpenSettings freezes
    /// this countdown.
    /// </summary>
    IEnumerator IE_StartDelay()
    {
        yield return new WaitForSeconds(.5f);
        foreach (RCC_CarControllerV3 car in RCC_SceneManager.Instance.allVehicles)
        {

            car.DelayStartEngine(Random.Range(0.0f, 1.5f));

        }

        yield return new WaitForSeconds(timeBeforeStart + .5f);
        IsStartRace = true;
        SendStartRaceEvent();
        Timer.SendStartTimerEvent();
        yield return new WaitForSeconds(RacemainCharacteristics.GetActualRaceInformation().timeRace);
        SendRaceOverEvent();
    }
                    
    public void RaceOver()
    {
     IsRaceOver = true;
    }

    public void SetCameraTarget(RCC_CarControllerV3 target)
    {
       
        freeLookCamera.m_LookAt = target.transform;
        freeLookCamera.m_Follow = target.transform;
    }

    public static void SendStartRaceEvent()
    {
        if (startRaceEvent != null)
        {
            startRaceEvent();
        }
    }
    public static void SendRaceOverEvent()
    {
        if (raceOverEvent != null)
        {
            raceOverEvent();
        }
    }
}
