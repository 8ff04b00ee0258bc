// Stand-in for the editor-made scenes, prefabs and Resources assets: each scene, prefab and asset
// is built here in code with blank art, its fields wired as the editor would wire them.
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code from its name: the start scene gets AllSceneManager with its data,
/// audio and sound managers, the menu its car spots, camera rig, tabs and panels, the loading scene
/// its labels, and both levels one shared set of managers, cameras, dashboard, score, table and end
/// panels. RegisterAssets must run before the menu is built, as BuildMenu casts the car and
/// location lists it puts under Resources paths. Cars, tracks and row and tile templates go through
/// Engine.Prefab. Shared helpers make named objects, Words-keyed labels, buttons with an optional
/// tap sound and fading panels; an unknown name builds nothing.
/// </summary>
public static class Scenes
{
    public static void Build(string sceneName)
    {
        switch (sceneName)
        {
            case "StartScene":
                BuildStart();
                break;
            case "Menu":
                BuildMenu();
                break;
            case "LoadingScene":
                BuildLoading();
                break;
            case "Level_1":
            case "Level_2":
                BuildLevel();
                break;
        }
    }

    public static void RegisterAssets()
    {
        var cars = ScriptableObject.CreateInstance<CarInformationList>();
        cars.carList = new List<CarInformation>
        {
            Car(0, "Street Coupe", 1.2f, 1.3f, 1.5f, 2, 1, 0, 0),
            Car(1, "Drift Roadster", 1.5f, 1.6f, 1.4f, 1, 0, 2, 1000),
            Car(2, "Track Racer", 1.9f, 1.8f, 1.6f, 0, 2, 1, 3000),
        };
        Resources.Register("Cars/NewCarInformationList", cars);

        var locations = ScriptableObject.CreateInstance<LocationInformationList>();
        locations.locationList = new List<LocationInformation>
        {
            Location(0, "City", RaceInfo(0, "Harbour Loop", 60), RaceInfo(1, "Downtown Sprint", 90)),
            Location(1, "Desert", RaceInfo(0, "Dune Circuit", 60), RaceInfo(1, "Canyon Run", 90)),
        };
        Resources.Register("races/NewLocationInformationList", locations);
    }

    static CarInformation Car(int id, string name, float speed, float acceleration, float handling, int main, int secondary, int wheels, int price)
    {
        var car = Add<RCC_CarControllerV3>(name, null);
        car.gameObject.AddComponent<CarCharacteristic>().carID = id;
        car.gameObject.AddComponent<AngleCalculate>();
        car.gameObject.AddComponent<PlayerWaypoints>();
        var paint = car.gameObject.AddComponent<ColorOnCar>();
        MeshRenderer body = Part("Body", car.transform), trim = Part("Trim", car.transform), rims = Part("Wheels", car.transform);
        paint.primaryMaterials = new[] { body.sharedMaterial };
        paint.secondaryMaterials = new[] { trim.sharedMaterial };
        paint.wheelsMaterials = new[] { rims.sharedMaterial };
        paint.objectsWithPrimaryMaterial = new[] { body };
        paint.objectsWithSecondaryMaterial = new[] { trim };
        paint.objectsWithWheelMaterial = new[] { rims };
        Engine.Prefab(car.gameObject);

        var info = ScriptableObject.CreateInstance<CarInformation>();
        info.name = name;
        info.carPrefab = car;
        info.carName = name;
        info.speedCar = speed;
        info.accelerationCar = acceleration;
        info.handlingCar = handling;
        info.mainStartColor = main;
        info.secondaryStartColor = secondary;
        info.WheelWheelColor = wheels;
        info.price = price;
        info.isLock = price > 0;
        return info;
    }

    static MeshRenderer Part(string name, Transform car)
    {
        var renderer = Add<MeshRenderer>(name, car);
        renderer.sharedMaterial = new Material(Shader.Find("Standard"));
        return renderer;
    }

    static LocationInformation Location(int id, string name, params RaceInformation[] races)
    {
        return new LocationInformation
        {
            cameraProfile = ScriptableObject.CreateInstance<PostProcessingProfile>(),
            locationID = id,
            locationName = name,
            locationPrefab = Engine.Prefab(new GameObject(name + "Model")),
            _RaceInformation = new List<RaceInformation>(races),
        };
    }

    /// <summary>
    /// The track: four start slots in a 2 x 2 grid facing +z, and a loop of eight waypoints on a
    /// circle of radius 130 m (about 100 m apart) that ends back at the start.
    /// </summary>
    static RaceInformation RaceInfo(int id, string name, int seconds)
    {
        var race = Add<Race>(name, null);
        race.start = Make("Start", race.transform).transform;
        race.finish = Make("Finish", race.transform).transform;
        for (int i = 0; i < 4; i++)
        {
            var point = Add<SpawnPoint>("SpawnPoint" + i, race.transform);
            point.index = i;
            point.tag = "spawnPoint";
            point.transform.localPosition = new Vector3(i % 2 * 5 - 2.5f, 0, i / 2 * -8);
        }
        var path = Add<RCC_AIWaypointsContainer>("Waypoints", race.transform);
        for (int i = 1; i <= 8; i++)
        {
            float angle = i * Mathf.PI / 4;
            var waypoint = Make("Waypoint" + i, path.transform).transform;
            waypoint.localPosition = new Vector3(130 * Mathf.Sin(angle), 0, 130 * (1 - Mathf.Cos(angle)));
            path.waypoints.Add(waypoint);
        }
        Engine.Prefab(race.gameObject);

        var info = ScriptableObject.CreateInstance<RaceInformation>();
        info.name = name;
        info.raceId = id;
        info.raceName = name;
        info.raceImage = new Sprite();
        info.timeRace = seconds;
        info.racePrefab = race;
        return info;
    }

    static void BuildStart()
    {
        var all = Add<AllSceneManager>("AllSceneManager", null);
        all._CarDataManager = all.gameObject.AddComponent<CarDataManager>();
        all._LocationDataManager = all.gameObject.AddComponent<LocationDataManager>();
        all._StartInit = all.gameObject.AddComponent<StartInit>();

        var mixer = new AudioMixer("masterVolume", "musicVolume", "soundVolume", "engineVolume");
        var audio = Add<AudioSource>("AudioManager", all.transform).gameObject.AddComponent<AudioManager>();
        audio.menuAudioClip = new AudioClip { name = "menu" };
        audio.gameplayAudioClip = new AudioClip { name = "gameplay" };
        audio.masterMixer = new AudioMixerGroup { audioMixer = mixer };
        audio.musicMixer = new AudioMixerGroup { audioMixer = mixer };
        audio.soundMixer = new AudioMixerGroup { audioMixer = mixer };
        audio.engineMainMixer = new AudioMixerGroup { audioMixer = mixer };
        all._AudioManager = audio;

        var sounds = Add<AudioSource>("SoundsManager", audio.transform).gameObject.AddComponent<SoundsManager>();
        sounds.tapClip = new AudioClip { name = "tap" };
        sounds.changeCarClip = new AudioClip { name = "changeCar" };
        sounds.buyCarClip = new AudioClip { name = "buyCar" };
        sounds.finishClip = new AudioClip { name = "finish" };
        sounds.finishSource = Add<AudioSource>("FinishSound", sounds.transform);
        sounds.finishSource.clip = sounds.finishClip;
        audio._SoundsManager = sounds;

        Add<StartSceneManager>("StartSceneManager", null);
    }

    static void BuildMenu()
    {
        var cars = ((CarInformationList)Resources.Load("Cars/NewCarInformationList")).carList;
        var locations = ((LocationInformationList)Resources.Load("races/NewLocationInformationList")).locationList;

        var menu = Add<MenuManager>("MenuManager", null);
        menu.m_SpawnManager = menu.gameObject.AddComponent<SpawnManager>();
        menu.m_SpawnManager.isMenu = true;
        for (int i = 0; i < cars.Count; i++)
        {
            var spot = Add<SpawnPoint>("CarSpot" + i, null);
            spot.index = i;
            spot.tag = "spawnPoint";
            spot.transform.position = new Vector3(i * 6, 0, 0);
        }
        var view = Add<MenuCameraManager>("MenuCamera", null);
        view.cam = menu.mainMenuCamera = view.gameObject.AddComponent<Camera>();
        view.virtualCamera = Add<CinemachineVirtualCamera>("VirtualCamera", view.transform);
        view.virtualCamera.gameObject.AddComponent<CinemachineTrackedDolly>();
        view.camPoint = Make("CamPoint", null).transform;
        Make("LocationRoot", null).tag = "locationInMenuRoot";
        Add<ChangeCar>("ChangeCar", null);
        Add<BackManager>("BackManager", null);

        var canvas = Make("Canvas", null).transform;
        var ui = Add<UIManager>("UIManager", canvas);
        string[] tabs = { "GarageTab", "RaceTab", "SettingsTab" }, keys = { "garage", "race", "settings" };
        UnityAction[] opens = { ui.OpenGaragePanel, ui.OpenRacePanel, ui.OpenSettingsPanel };
        for (int i = 0; i < tabs.Length; i++)
        {
            var top = Click(Label(tabs[i], canvas, keys[i]), opens[i]).gameObject.AddComponent<TopPanelButtons>();
            top.buttonText = top.GetComponent<Text>();
            top.chooseImage = Add<Image>("Chosen", top.transform);
            top.currentTypeButton = (typeButtons)i;
        }
        var money = Label("Money", canvas);
        money.gameObject.AddComponent<MoneyContainer>().moneyText = money;

        ui._GaragePanel = Garage(canvas, cars);
        ui._RacePanel = Races(canvas, locations);
        ui._SettingsPanel = Settings(canvas, false);

        var exit = Panel<ExitPanel>("ExitPanel", canvas, false);
        exit.sureText = Label("ExitQuestion", exit.transform, "exitQuestion");
        exit.yesText = Label("ExitYesButton", exit.transform, "yes");
        exit.noText = Label("ExitNoButton", exit.transform, "no");
        Click(exit.yesText, exit.ExitGame);
        Click(exit.noText, exit.Close);
    }

    static GaragePanel Garage(Transform canvas, List<CarInformation> cars)
    {
        var garage = Panel<GaragePanel>("GaragePanel", canvas, true);
        var root = garage.transform;
        garage.carNameText = Label("CarName", root);
        garage.speedSlider = Add<Slider>("SpeedSlider", root);
        garage.accelerationSlider = Add<Slider>("AccelerationSlider", root);
        garage.handlingSlider = Add<Slider>("HandlingSlider", root);
        garage.lockImage = Mark("LockImage", root);
        Click(Make("PrevCarButton", root).transform, garage.PrevCar);
        Click(Make("NextCarButton", root).transform, garage.NextCar);

        garage.buyCarButton = Click(Add<Image>("BuyButton", root), garage.UnlockCar, false).gameObject;
        garage.buyCarText = Label("Price", garage.buyCarButton.transform);
        garage.buyButtonSprite = new Sprite();
        garage.selectedCarSprite = new Sprite();
        garage.changeCarText = Label("ChooseCarButton", root);
        garage.changeCarButton = Click(garage.changeCarText, () => garage.ChangeCar(), false).gameObject;
        garage.selectedCarText = Label("CarSelected", root);
        garage.selectedCar = garage.selectedCarText.gameObject;

        for (int i = 0; i < cars.Count; i++)
        {
            var item = Label("CarTile" + i, root).gameObject.AddComponent<CarItem>();
            item.carId = i;
            item.carNameText = item.GetComponent<Text>();
            item.carNameText.text = cars[i].carName;
            item.selectedCar = Mark("Selected", item.transform);
            item.selectedCar.SetActive(false);
            Click(item, item.ChangeCar);
        }

        var picker = Add<ColorManager>("ColorPicker", root);
        picker.colorType = Label("ColorSlot", picker.transform);
        Click(Make("PrevColorSlotButton", picker.transform).transform, picker.PrevTypeColor);
        Click(Make("NextColorSlotButton", picker.transform).transform, picker.NextTypeColor);
        for (int i = 0; i < ColorMethods.colors.Count; i++)
        {
            var item = Add<Image>("Colour" + i, picker.transform).gameObject.AddComponent<ColorItem>();
            item.colorID = i;
            item.backImage = item.GetComponent<Image>();
            item.selector = Mark("Selector", item.transform);
            item.changedItem = Mark("Chosen", item.transform);
            item.locked = Mark("Locked", item.transform);
            item.block = Mark("Block", item.transform);
            Click(item, item.ChangeColor);
        }
        picker.buyColorText = Label("UnlockColorButton", picker.transform);
        picker.unlockButton = Click(picker.buyColorText, picker.UnlockColor).gameObject;
        picker.chooseColorText = Label("ChooseColorButton", picker.transform);
        picker.chooseButton = Click(picker.chooseColorText, picker.ChooseColor).gameObject;
        picker.colorSelectedText = Label("ColorChosen", picker.transform);
        picker.colorIsChose = picker.colorSelectedText.gameObject;
        return garage;
    }

    static RacePanel Races(Transform canvas, List<LocationInformation> locations)
    {
        var races = Panel<RacePanel>("RacePanel", canvas, false);
        var root = races.transform;
        races.locationNameText = Label("LocationName", root);
        races.numberOfLocationText = Label("LocationCount", root);
        Click(Make("PrevLocationButton", root).transform, races.PrevLocation);
        Click(Make("NextLocationButton", root).transform, races.NextLocation);
        for (int i = 0; i < locations.Count; i++)
        {
            var item = Label("LocationTile" + i, root).gameObject.AddComponent<LocationItem>();
            item.locationId = i;
            item.locationNameText = item.GetComponent<Text>();
            item.locationNameText.text = locations[i].locationName;
            item.selectedLocation = Mark("Selected", item.transform);
            item.selectedLocation.SetActive(false);
            Click(item, item.ChangeLocation);
            races.locationItems.Add(item);
        }

        var tile = Add<RaceItem>("RaceTile", null);
        tile.raceImage = Add<Image>("Picture", tile.transform);
        tile.bestScoreText = Label("BestLabel", tile.transform);
        tile.bestScoreValueText = Label("BestValue", tile.transform);
        tile.selectedRace = Mark("Selected", tile.transform);
        Click(tile, tile.ChangeRace);
        races.raceItemPrefab = tile;
        Engine.Prefab(tile.gameObject);
        races.raceItemsRoot = Make("RaceTiles", root).transform;

        var start = Label("StartRaceButton", root).gameObject.AddComponent<StartRaceButton>();
        start.startRaceText = start.GetComponent<Text>();
        Click(start, start.StartRace);
        return races;
    }

    static SettingsPanel Settings(Transform canvas, bool isGamePanel)
    {
        var settings = Panel<SettingsPanel>("SettingsPanel", canvas, false);
        var root = settings.transform;
        settings.isGamePanel = isGamePanel;
        Label("MusicLabel", root, "music");
        settings.musicSlider = Add<Slider>("MusicSlider", root);
        settings.musicSlider.onValueChanged.AddListener(value => settings.OnChangeMusicVolume());
        Label("SoundLabel", root, "sound");
        settings.soundSlider = Add<Slider>("SoundSlider", root);
        settings.soundSlider.onValueChanged.AddListener(value => settings.OnChangeSoundVolume());
        Label("UnitsLabel", root, "units");
        settings.kilometresButton = Units("KmhButton", "kmh", settings.ChangeToMetrical);
        settings.milesButton = Units("MphButton", "mh", settings.ChangeToMiles);
        return settings;

        ChangeMetricalButtons Units(string name, string key, UnityAction change)
        {
            var units = Click(Label(name, root, key), change).gameObject.AddComponent<ChangeMetricalButtons>();
            units.buttonText = units.GetComponent<Text>();
            units.activeImage = Mark("Active", units.transform);
            units.noActiveImage = Mark("Inactive", units.transform);
            return units;
        }
    }

    static void BuildLoading()
    {
        var loading = Add<LoadingSceneManager>("LoadingSceneManager", null);
        Label("LoadingLabel", loading.transform, "loading");
        loading.levelNameText = Label("LevelName", loading.transform);
        loading.raceNameText = Label("RaceName", loading.transform);
        Add<Image>("Spinner", loading.transform).gameObject.AddComponent<RotationObject>();
    }

    static void BuildLevel()
    {
        var game = Add<GameManager>("GameManager", null);
        game.m_SpawnManager = Add<SpawnManager>("SpawnManager", null);
        game.m_MinimapManager = Add<MiniMapManager>("MiniMapManager", null);
        game.m_MinimapManager.PlayerCarIndicator = Engine.Prefab(new GameObject("PlayerCarIndicator"));
        game.m_MinimapManager.enemyCarIndicator = Engine.Prefab(new GameObject("EnemyCarIndicator"));
        Add<Camera>("MiniMapCamera", null).gameObject.AddComponent<MiniMapCamera>();
        game.freeLookCamera = Add<CinemachineFreeLook>("FreeLookCamera", null);
        Make("RaceRoot", null).tag = "raceRoot";
        Add<ForVideo>("ForVideo", null);
        Add<CarsMainCharacteristics>("CarsMainCharacteristics", null);
        Add<BackManager>("BackManager", null);
        Add<Timer>("Timer", null);

        var canvas = Make("Canvas", null).transform;
        var dashboard = Add<DashboardDisplay>("Dashboard", canvas);
        dashboard.metricText = Label("SpeedUnit", dashboard.transform);
        dashboard.rpmImage = Add<Image>("RpmGauge", dashboard.transform);
        dashboard.nitroImage = Add<Image>("NitroGauge", dashboard.transform);
        dashboard.startText = Label("Countdown", dashboard.transform);
        dashboard.timeText = Label("TimeLabel", dashboard.transform);
        var clock = Label("RaceTime", dashboard.transform);
        clock.gameObject.AddComponent<TimerDisplay>().timerText = clock;

        var points = Add<PointDisplay>("PointDisplay", canvas);
        Label("PointsLabel", points.transform, "points");
        points.mainPointsText = Label("TotalPoints", points.transform);
        points.pointsText = Label("DriftPoints", points.transform);
        Label("ComboLabel", points.transform, "combo");
        points.comboValueText = Label("Combo", points.transform);

        var table = Add<PlayerTableDisplay>("PlayerTable", canvas);
        table.positionText = Label("PlaceLabel", table.transform);
        table.placeText = Label("Place", table.transform);
        table.itemsRoot = Make("Rows", table.transform).transform;
        table.itemPrefab = Add<PlayerTableItem>("TableRow", null);
        table.itemPrefab.carNameText = Label("CarName", table.itemPrefab.transform);
        table.itemPrefab.pointText = Label("Points", table.itemPrefab.transform);
        Engine.Prefab(table.itemPrefab.gameObject);

        var settings = Settings(canvas, true);
        Click(Label("ContinueButton", settings.transform, "continue"), game.Continue);
        Click(Label("AgainButton", settings.transform, "again"), settings.Again);
        Click(Label("MenuButton", settings.transform, "menu"), settings.ToMenu);
        dashboard.m_SettingsPanel = settings;

        var end = Panel<EndGamePanel>("EndGamePanel", canvas, false);
        end.isDelayToShow = true;
        end.raceOverText = Label("RaceOver", end.transform);
        end.finishedText = Label("Finished", end.transform);
        end.driftScoreText = Label("DriftScoreLabel", end.transform);
        end.driftScoreValueText = Label("DriftScore", end.transform);
        end.timeText = Label("TimeLabel", end.transform);
        end.timeValueText = Label("Time", end.transform);
        end.moneyValueText = Label("Money", end.transform);
        Click(Label("EndAgainButton", end.transform, "again"), end.Again);
        Click(Label("EndMenuButton", end.transform, "menu"), end.ToMenu);
        dashboard.m_EndGamePanel = end;
    }

    static GameObject Make(string name, Transform parent)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent, false);
        return gameObject;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// A blank image standing for a marker or highlight that the scripts switch on and off.
    /// </summary>
    static GameObject Mark(string name, Transform parent)
    {
        return Add<Image>(name, parent).gameObject;
    }

    /// <summary>
    /// A Text; with a key it shows that entry of Words through a TextChanger.
    /// </summary>
    static Text Label(string name, Transform parent, string key = null)
    {
        var text = Add<Text>(name, parent);
        if (key != null)
            text.gameObject.AddComponent<TextChanger>().key = key;
        return text;
    }

    /// <summary>
    /// Makes the object a button calling onClick; plain buttons also play the tap sound.
    /// </summary>
    static Button Click(Component on, UnityAction onClick, bool tapSound = true)
    {
        var button = on.gameObject.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        if (tapSound)
            on.gameObject.AddComponent<PlaySounds>();
        return button;
    }

    /// <summary>
    /// A panel with its fade group; panels opened later start closed (alpha 0).
    /// </summary>
    static T Panel<T>(string name, Transform parent, bool open) where T : PanelBase
    {
        var fade = Add<CanvasGroup>(name, parent).gameObject.AddComponent<FadeUIGroup>();
        fade.canvasGroup.alpha = open ? 1 : 0;
        fade.StartStatus = open ? FadeUIGroup.FadeInOut.Open : FadeUIGroup.FadeInOut.Close;
        var panel = fade.gameObject.AddComponent<T>();
        panel.fadeManager = fade;
        panel.useFastTransiotion = true;
        return panel;
    }
}
