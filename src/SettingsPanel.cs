/*
 * Settings panel for music and sound volume and the speed unit, with menu and restart actions for
 * use during a race. The values are stored in PlayerPrefs under musicVolume, soundVolume and
 * metricalSystem (0 for miles, 1 for kilometres) and pushed into the AudioManager and
 * RCC_Settings. Init waits for scene initialization like the other panels. Opening and closing
 * raise static events, toggle the cursor and set isOpenSettings, which gates the volume handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsPanel : PanelBase
{
    public delegate void Action();
    public static Action changeMetricEvent;
    public static Action toMenuFromSettingEvent;
    public static Action againFromSettingEvent;
    public static Action closeSettingEvent;
    public static Action openSettingEvent;
    public Slider soundSlider, musicSlider;
    public ChangeMetricalButtons milesButton, kilometresButton;
    public bool isGamePanel;
    /// <summary>
    /// The volume handlers do nothing while this is false, so only slider changes made while the
    /// panel is open reach the AudioManager; Init applies the saved volumes directly.
    /// </summary>
    bool isOpenSettings;
    public override void Awake()
    {
        base.Awake();
    }
    /// <summary>
    /// Start may have subscribed Init to allInitEvent, so it is removed here.
    /// </summary>
    public override void OnDisable()
    {
        AllSceneManager.allInitEvent -= Init;
    }
    public override void Start()
    {
        isOpenSettings = false;
        if (!AllSceneManager.isInit) AllSceneManager.allInitEvent += Init;
        else Init();
        ChangeMetricalSystem();
        // A missing metricalSystem key reads as 0, so miles per hour is the default unit.
        RCC_Settings.Instance.units = PlayerPrefs.GetInt("metricalSystem") == 0 ? RCC_Settings.Units.MPH : RCC_Settings.Units.KMH;
    }
    public override void Init()
    {
        base.Init();
        // Saved volumes that were never written read as 0.
        musicSlider.value = PlayerPrefs.GetFloat("musicVolume");
        soundSlider.value = PlayerPrefs.GetFloat("soundVolume");
        AllSceneManager.s_Instance._AudioManager.OnChangeMusicVolume(musicSlider.value);
        AllSceneManager.s_Instance._AudioManager.OnChangeSoundVolume(soundSlider.value);
    }
    public override void OpenPanel()
    {
        // In the menu the panel always opens; during a race it opens only while the race is still
        // running. The cursor is shown in both cases, even when the panel stays closed.
        if (LoadingSceneManager.isMenu)
        {
            isOpenSettings = true;
            base.OpenPanel();
            SendOpenSettingEvent();
        }
        else
        {
            if (GameManager.IsRaceOver == false)
            {
                isOpenSettings = true;
                base.OpenPanel();
                SendOpenSettingEvent();
            }
        }
        Cursor.visible = true;
    }
    public override void ClosePanel()
    {
        base.ClosePanel();
        SendCloseSettingEvent();
        // Closing restores normal game speed, and outside the menu it hides the cursor again.
        Time.timeScale = 1f;
        isOpenSettings = false;
        if (!LoadingSceneManager.isMenu) Cursor.visible = false;
    }
    public void ChangeToMetrical()
    {
        PlayerPrefs.SetInt("metricalSystem", 1);
        RCC_Settings.Instance.units = RCC_Settings.Units.KMH;
        ChangeMetricalSystem();
    }
    public void ChangeToMiles()
    {
        RCC_Settings.Instance.units = RCC_Settings.Units.MPH;
        PlayerPrefs.SetInt("metricalSystem", 0);
        ChangeMetricalSystem();
    }
    public void ChangeMetricalSystem()
    {
        // Value 0 highlights the miles button and greys out the kilometres one; any other value
        // does the opposite. changeMetricEvent is raised in both cases.
        if (PlayerPrefs.GetInt("metricalSystem") == 0)
        {
            milesButton.activeImage.SetActive(true);
            kilometresButton.activeImage.SetActive(false);

            milesButton.noActiveImage.SetActive(false);
            kilometresButton.noActiveImage.SetActive(true);

            milesButton.buttonText.color = ColorMethods.greyTextColor;
            kilometresButton.buttonText.color = Color.white;
        }
        else
        {
            milesButton.activeImage.SetActive(false);
            kilometresButton.activeImage.SetActive(true);

            milesButton.noActiveImage.SetActive(true);
            kilometresButton.noActiveImage.SetActive(false);

            kilometresButton.buttonText.color = ColorMethods.greyTextColor;
            milesButton.buttonText.color = Color.white;
        }
        SendChangeMetricEvent();
    }

    public void ToMenu()
    {
        Cursor.visible = true;
        // The event is raised before the menu scene starts loading.
        SendToMenuFromSettingEvent();
        LoadingSceneManager.LoadCurrentScene(SceneEnum.menu);
    }
    public void Again()
    {
        Cursor.visible = false;
        // Reloads the last opened scene, and raises againFromSettingEvent only after the load
        // call.
        LoadingSceneManager.LoadCurrentScene(LoadingSceneManager.lastOpenScene);
        SendAgainFromSettingEvent();
    }
    public void OnChangeMusicVolume()
    {
        // Ignored while the panel is closed; see isOpenSettings.
        if(isOpenSettings)
            AllSceneManager.s_Instance._AudioManager.OnChangeMusicVolume(musicSlider.value);
    }
    public void OnChangeSoundVolume()
    {
        if(isOpenSettings)
            AllSceneManager.s_Instance._AudioManager.OnChangeSoundVolume(soundSlider.value);
    }
    /// <summary>
    /// Each Send method raises its event only when it has subscribers.
    /// </summary>
    public static void SendToMenuFromSettingEvent()
    {
        if (toMenuFromSettingEvent != null)
        {
            toMenuFromSettingEvent();
        }
    }
    public static void SendAgainFromSettingEvent()
    {
        if (againFromSettingEvent != null)
        {
            againFromSettingEvent();
        }
    }
    public static void SendCloseSettingEvent()
    {
        if (closeSettingEvent != null)
        {
            closeSettingEvent();
        }
    }
    public static void SendOpenSettingEvent()
    {
        if (openSettingEvent != null)
        {
            openSettingEvent();
        }
    }
    public static void SendChangeMetricEvent()
    {
        if(changeMetricEvent != null)
        {
            changeMetricEvent();
        }
    }
}
