/*
 * Runs races end to end from the menu and checks the race scenes: level loading, car placement,
 * countdown, drift scoring, standings, pause, race-end payouts, settings and Steam achievements.
 * Pick clicks through the menu as a player would after writing the wanted race length into the
 * loaded race data. Until steps frames until a scene loads, and Race combines the two and returns
 * the GameManager once the race is running. Several tests call AngleCalculate.Points directly,
 * which gives scores that do not depend on car physics. Hud, Rows and Ms read back the HUD text,
 * the standings rows in display order and a race time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// Prefix of the achievement names; the tests append the achievement number.
    /// </summary>
    const string A = "NEW_ACHIEVEMENT_1_";

    static IReadOnlyList<string> Stored()
    {
        return SteamUserStats.StoredAchievements;
    }

    static void Switch(AngleCalculate scoring)
    {
        // One step at each opposite angle; the tests below use it wherever a side change is needed
        // to move the combo.
        scoring.Points(0.5f, 100);
        scoring.Points(-0.5f, 100);
    }

    static RaceInformation Info(int location, int race)
    {
        // Pick writes timeRace on this loaded asset to set how long the chosen race runs.
        return ((LocationInformationList)Resources.Load("races/NewLocationInformationList")).locationList[location]._RaceInformation[race];
    }

    // The menu's race tab, location and race picked as a player does, then start.
    static void Pick(int location, int race, int seconds)
    {
        World.Menu();
        Info(location, race).timeRace = seconds;
        World.Click("RaceTab");
        // Clicks Next once per location index, starting from the first location.
        for (int i = 0; i < location; i++)
            World.Click("NextLocationButton");
        // Race tile names are numbered from one, hence race + 1.
        World.Click("RaceTile(Clone)#" + (race + 1));
        World.Click("StartRaceButton");
    }

    static void Until(string scene)
    {
        // The frame count is capped at 300 and the scene is then asserted, so a scene that never
        // loads fails the test instead of hanging it.
        for (int i = 0; i < 300 && Engine.sceneName != scene; i++)
            Engine.Frame();
        Assert.Equal(scene, Engine.sceneName);
    }

    // A running race, 0.6 s after the countdown.
    static GameManager Race(int location = 0, int race = 0, int seconds = 60)
    {
        Pick(location, race, seconds);
        Until("Level_" + (location + 1));
        Engine.Run(4.6f);
        Assert.True(GameManager.IsStartRace);
        return GameManager.s_Instance;
    }

    static string Text(string name)
    {
        // Inactive objects and objects without a Text are skipped, so a hidden or non-text object
        // with the same name is not picked.
        return Engine.SceneObjects().First(g => g.name == name && g.activeInHierarchy && g.GetComponent<Text>() != null).GetComponent<Text>().text;
    }

    static string Hud()
    {
        // Reads total, combo and drift in that order, for example "0 2x 3".
        return Text("TotalPoints") + " " + Text("Combo") + " " + Text("DriftPoints");
    }

    static string Location()
    {
        return Text("LocationName") + " " + Text("LocationCount");
    }

    static int Ms(string time)
    {
        // Takes the three colon-separated fields as minutes, seconds and milliseconds. For
        // example, "01:02:345" gives (60 + 2) * 1000 + 345 = 62345.
        int[] parts = time.Split(':').Select(int.Parse).ToArray();
        return (parts[0] * 60 + parts[1]) * 1000 + parts[2];
    }

    static List<PlayerTableItem> Rows()
    {
        // Rows come in sibling order, which is the order the standings table shows them.
        Transform root = PlayerTableDisplay.s_Instance.itemsRoot;
        return Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i).GetComponent<PlayerTableItem>()).ToList();
    }

    static IEnumerable<string> Children(Component parent)
    {
        return Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).name);
    }

    [Fact]
    public void RacePickerStepsThroughLocationsShowsRecordsAndSelectsARace()
    {
        World.Menu();
        // The record key names location 1, race 1, so the Desert's second tile must show 777.
        PlayerPrefs.SetInt("recordlevel1race1", 777);
        World.Click("RaceTab");
        RacePanel panel = UIManager.s_Instance._RacePanel;
        Transform models = GameObject.FindGameObjectWithTag("locationInMenuRoot").transform;
        Assert.Equal("City 1/2", Location());
        World.Click("NextLocationButton");
        Assert.Equal("Desert 2/2", Location());
        // Only the selected location's model is left under the model root.
        Assert.Equal(new[] { "DesertModel(Clone)" }, Children(models));
        Assert.Equal(2, panel.raceItemsRoot.childCount);
        Assert.Equal(new[] { "0", "777" }, panel.raceItems.Select(r => r.bestScoreValueText.text));
        // Tile #2 selects race ID 1, since race IDs start at zero.
        World.Click("RaceTile(Clone)#2");
        Assert.Equal(1, RacemainCharacteristics.currentRaceID);
        Assert.Equal(new[] { false, true }, panel.raceItems.Select(r => r.selectedRace.activeSelf));
        // Next from the last location wraps to the first one and resets the race selection to 0.
        World.Click("NextLocationButton");
        Assert.Equal("City 1/2", Location());
        Assert.Equal(new[] { "CityModel(Clone)" }, Children(models));
        Assert.Equal(0, RacemainCharacteristics.currentRaceID);
        World.Click("PrevLocationButton");
        Assert.Equal("Desert 2/2", Location());
        World.Click("LocationTile0");
        Assert.Equal("City", Text("LocationName"));
    }

    [Fact]
    public void StartingARaceNamesItSwitchesTheMusicAndLoadsTheLocationsLevel()
    {
        // Location 1 loads Level_2, which is the location index plus one.
        Pick(1, 1, 60);
        AudioSource music = World.Find<AudioManager>().GetComponent<AudioSource>();
        Assert.Equal("LoadingScene", Engine.sceneName);
        Assert.Equal("Desert Canyon Run", Text("LevelName") + " " + Text("RaceName"));
        // The menu music keeps playing through the loading scene and switches to gameplay only
        // when the level arrives.
        Assert.Equal("menu", music.clip.name);
        Until("Level_2");
        Assert.Equal("gameplay", music.clip.name);
        Assert.True(music.isPlaying);
        Pick(0, 0, 60);
        Assert.Equal("City Harbour Loop", Text("LevelName") + " " + Text("RaceName"));
        Until("Level_1");
    }

    [Fact]
    public void RaceStartPlacesTheCarsAndRunsTheCountdownEnginesAndTimer()
    {
        Pick(0, 0, 60);
        Until("Level_1");
        Engine.Run(0.04f);
        GameManager game = GameManager.s_Instance;
        RCC_CarControllerV3 player = game.playerCar;
        Transform root = GameObject.FindGameObjectWithTag("raceRoot").transform;
        Assert.Equal(new[] { "Harbour Loop(Clone)" }, Children(root));
        Assert.Equal(4, game.allCars.Count);
        List<Vector3> points = GameObject.FindGameObjectsWithTag("spawnPoint").Select(p => p.transform.position).ToList();
        // Every car must remove exactly one spawn point within 1 cm of itself, so no two cars
        // share a point and none stands off a point.
        Assert.All(game.allCars, car => Assert.Equal(1, points.RemoveAll(p => (p - car.transform.position).magnitude < 0.01f)));
        List<CarInformation> cars = AllSceneManager.s_Instance._CarDataManager.m_CarInformationList;
        // Before any scoring, the rows list the car names in allCars order.
        Assert.Equal(game.allCars.Select(c => cars[c._CarCharacteristic.carID].carName), Rows().Select(r => r.carNameText.text));
        Assert.Equal("1/4", Text("Place"));
        Assert.Equal(player.transform, game.freeLookCamera.m_LookAt);
        Assert.Equal(player.transform, game.freeLookCamera.m_Follow);
        Assert.Equal(player, World.Find<MiniMapCamera>().target);
        Assert.Contains("PlayerCarIndicator(Clone)", Children(player));
        ColorOnCar paint = player.GetComponent<ColorOnCar>();
        Assert.Equal(paint.primaryMaterials[0], paint.objectsWithPrimaryMaterial[0].sharedMaterial);
        Assert.Equal(ColorMethods.colors[PlayerPrefs.GetInt("carMainColor0")], paint.primaryMaterials[0].GetColor("_Color"));
        // Collects every material on the car prefabs. Each Add on a bot's materials must return
        // true, which proves every bot got fresh material instances shared with neither a prefab
        // nor another bot.
        HashSet<Material> used = new HashSet<Material>(cars.Select(c => c.carPrefab.GetComponent<ColorOnCar>())
            .SelectMany(p => p.primaryMaterials.Concat(p.secondaryMaterials).Concat(p.wheelsMaterials)));
        foreach (RCC_CarControllerV3 bot in game.allCars.Skip(1))
        {
            Assert.Equal(carType.enemyCar, bot._CarCharacteristic.currentCarType);
            Assert.Contains("EnemyCarIndicator(Clone)", Children(bot));
            paint = bot.GetComponent<ColorOnCar>();
            Assert.True(used.Add(paint.objectsWithPrimaryMaterial[0].sharedMaterial) && used.Add(paint.objectsWithSecondaryMaterial[0].sharedMaterial)
                && used.Add(paint.objectsWithWheelMaterial[0].sharedMaterial));
        }
        Assert.DoesNotContain(game.allCars, car => car.engineRunning);
        List<string> countdown = new List<string> { Text("Countdown") };
        // Over 250 frames, each change of the countdown text is recorded, giving the whole
        // sequence from blank to blank.
        for (int i = 0; i < 250; i++)
        {
            Engine.Frame();
            if (Text("Countdown") != countdown.Last())
                countdown.Add(Text("Countdown"));
        }
        Assert.Equal(new[] { "", "3", "2", "1", "Start!", "" }, countdown);
        Assert.All(game.allCars, car => Assert.True(car.engineRunning));
        int time = Ms(Text("RaceTime"));
        // The race time must grow across a 30 ms real sleep followed by a single frame.
        Thread.Sleep(30);
        Engine.Frame();
        Assert.True(Ms(Text("RaceTime")) > time);
    }

    [Fact]
    public void DriftingScoresSwitchingSidesRaisesTheComboAndBankedPointsMoveTheTable()
    {
        GameManager game = Race();
        Player.Drive(1, 0.5f);
        Engine.Run(2);
        Assert.True(int.Parse(Text("DriftPoints")) > 0);
        Assert.Equal("1x", Text("Combo"));
        // Steering to the other side raises the combo from 1x to 2x.
        Player.Drive(1, -0.5f);
        Engine.Run(1);
        Assert.Equal("2x", Text("Combo"));
        Player.Drive(0, 0);
        Engine.Run(0.4f);
        string drift = Text("DriftPoints");
        Assert.Equal("0", Text("TotalPoints"));
        // Five idle seconds bank the drift snapshot into the total and reset the combo to 1x.
        Engine.Run(5);
        Assert.Equal(drift, Text("TotalPoints"));
        Assert.Equal("1x", Text("Combo"));
        AngleCalculate scoring = game.playerCar.angleCalculate;
        // Runs up to 2500 frames until some car scores more than the player. That forces the table
        // to put another car on top, which the next asserts check.
        for (int i = 0; i < 2500 && game.allCars.All(car => car.angleCalculate.MainPoints <= scoring.MainPoints); i++)
            Engine.Frame();
        List<int> shown = Rows().Select(r => int.Parse(r.pointText.text)).ToList();
        Assert.Equal(shown.OrderByDescending(p => p), shown);
        int place = Rows().FindIndex(r => r.carControllerV3 == game.playerCar) + 1;
        Assert.True(place > 1);
        Assert.Equal(place + "/4", Text("Place"));
        // A combo banked while the idle timer runs, then a new idle timer: about 4 s before banking, not 2.
        scoring.Points(0, 100);
        Engine.Run(0.5f);
        Switch(scoring);
        Engine.Frame();
        // This second Points(0, 100) starts a new idle period after the earlier one, and the four
        // drift steps that follow fill the combo.
        scoring.Points(0, 100);
        for (int i = 0; i < 4; i++)
            scoring.Points(0.5f, 100);
        int banked = scoring.MainPoints;
        Engine.Run(3);
        // Nothing has been banked 3 s later, but something has been by 4.5 s.
        Assert.Equal(banked, scoring.MainPoints);
        Engine.Run(1.5f);
        Assert.True(scoring.MainPoints > banked);
    }

    [Fact]
    public void DashboardAndMinimapFollowThePlayersCarAndLapsAreCounted()
    {
        GameManager game = Race();
        RCC_CarControllerV3 car = game.playerCar;
        MiniMapCamera map = World.Find<MiniMapCamera>();
        DashboardDisplay dashboard = DashboardDisplay.s_Instance;
        PlayerWaypoints route = car.GetComponent<PlayerWaypoints>();
        // Without a setting change the units are metric, so the dashboard shows km/h.
        Assert.Equal("km/h", Text("SpeedUnit"));
        Assert.Matches(new Regex(@"^\d\d:\d\d:\d{2,3}$"), Text("RaceTime"));
        Assert.Equal(150f, map._camera.orthographicSize);
        for (int i = 0; i < 2500 && route.lap < 1; i++)
        {
            // The waypoint is moved into the car's local space; Atan2(x, z) is its bearing in
            // radians, clamped into the -1 to 1 steering range.
            Vector3 to = car.transform.InverseTransformPoint(route.GetCurrentWaypointPosition());
            Player.Drive(0.6f, Mathf.Clamp((float)Math.Atan2(to.x, to.z), -1, 1));
            Engine.Frame();
            // Checks the readouts on frames 50, 150, 250 and so on, once every hundred frames.
            if (i % 100 != 50)
                continue;
            Assert.Equal(car.engineRPM / 9000, dashboard.rpmImage.fillAmount, 4);
            Assert.Equal(0.375f, dashboard.nitroImage.fillAmount, 4);
            // The map zoom is the speed plus 150, held between 150 and 250. A speed of 60 gives
            // 210, and 120 or more gives 250.
            Assert.Equal(Mathf.Clamp(car.speed + 150, 150, 250), map._camera.orthographicSize, 3);
            Assert.True((map.transform.position - car.transform.position - new Vector3(0, 100, 0)).magnitude < 0.01f);
        }
        Assert.Equal(1, route.lap);
        // One lap passes eight waypoints.
        Assert.Equal(8, route.totalWaypointPassed);
    }

    [Fact]
    public void EscPausesTheRaceAndTheSettingsResumeRestartOrLeave()
    {
        Race();
        SettingsPanel settings = DashboardDisplay.s_Instance.m_SettingsPanel;
        Player.Key(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        int paused = Ms(Text("RaceTime"));
        // 400 ms of real time pass while paused. The clock then advancing by only 20 to 300 ms
        // shows the paused time was not counted.
        Thread.Sleep(400);
        World.Click("ContinueButton");
        Assert.Equal(1, Time.timeScale);
        Thread.Sleep(20);
        Engine.Run(0.1f);
        Assert.InRange(Ms(Text("RaceTime")) - paused, 20, 300);
        Assert.False(settings.IsVisible());
        Player.Key(KeyCode.Escape);
        Assert.True(settings.IsVisible());
        // A second Escape closes the settings and restores the time scale to 1.
        Player.Key(KeyCode.Escape);
        Assert.False(settings.IsVisible());
        Assert.Equal(1, Time.timeScale);
        Player.Key(KeyCode.Escape);
        World.Click("AgainButton");
        Until("Level_1");
        Assert.Equal(1, Time.timeScale);
        Player.Key(KeyCode.Escape);
        World.Click("MenuButton");
        Until("Menu");
    }

    [Fact]
    public void RaceEndShowsScoreAndTimePaysOutKeepsTheRecordAndLeadsOn()
    {
        // A 12 s race with a large balance, so the payout and the money text are easy to check.
        GameManager game = Race(0, 0, 12);
        PlayerPrefs.SetInt("money", 10000);
        Player.Drive(1, 0.5f);
        Engine.Run(1.5f);
        Player.Drive(1, -0.5f);
        Engine.Run(1);
        Player.Drive(0, 0);
        Engine.Run(5);
        int score = int.Parse(Text("TotalPoints"));
        Assert.True(score > 0);
        // Side to side up to the end, then slowing with the combo still open.
        Player.Drive(1, 0.5f);
        Engine.Run(1.5f);
        Player.Drive(1, -0.5f);
        Engine.Run(2.1f);
        // The race began about 0.6 s after the countdown, so it is at about 11.7 s of 12 here and
        // about 12.1 s after the next 0.4 s.
        Assert.False(GameManager.IsRaceOver);
        Engine.Run(0.4f);
        Assert.True(GameManager.IsRaceOver);
        Player.Drive(0, 0);
        EndGamePanel end = DashboardDisplay.s_Instance.m_EndGamePanel;
        Engine.Run(1.1f);
        Assert.True(end.IsVisible());
        string total = Text("TotalPoints");
        // What was banked when the race ended, at least what was banked before the last combo.
        Assert.True(int.Parse(end.driftScoreValueText.text) >= score);
        score = int.Parse(end.driftScoreValueText.text);
        Assert.Equal(Text("RaceTime"), end.timeValueText.text);
        // The payout is exactly the drift score shown on the end panel, and that score becomes the
        // record for location 0, race 0.
        Assert.Equal(10000 + score, PlayerPrefs.GetInt("money"));
        Assert.Equal(score, PlayerPrefs.GetInt("recordlevel0race0"));
        Assert.Contains(A + "14", Stored());
        Assert.DoesNotContain(A + "15", Stored());
        // Achievement 7 is stored for first place, otherwise 8.
        Assert.Contains(Text("Place") == "1/4" ? A + "7" : A + "8", Stored());
        // Esc after the end: the settings stay shut, and closing them does not restart the clock.
        Player.Key(KeyCode.Escape);
        Player.Key(KeyCode.Escape);
        Thread.Sleep(30);
        Engine.Run(5);
        Assert.Equal(end.timeValueText.text, Text("RaceTime"));
        Assert.Equal((10000 + score).ToString(), end.moneyValueText.text);
        Assert.Equal(total, Text("TotalPoints"));
        World.Click("EndAgainButton");
        Until("Level_1");
        // Long enough for the restarted race's countdown and its 12 s to run out, so the end panel
        // and its EndMenuButton show again.
        Engine.Run(17.5f);
        World.Click("EndMenuButton");
        Until("Menu");
    }

    [Fact]
    public void SettingsSaveVolumesInDecibelsAndSwitchSpeedUnits()
    {
        World.Menu();
        World.Click("SettingsTab");
        Player.Slide("MusicSlider", 0.8f);
        Player.Slide("SoundSlider", 0.3f);
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("musicVolume"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("soundVolume"));
        // On the mixer, 0.8 on the music slider reads -28 dB and 0.3 on the sound slider reads
        // -29.5 dB.
        Assert.Equal(-28f, World.Mixer("musicVolume"), 3);
        Assert.Equal(-29.5f, World.Mixer("soundVolume"), 3);
        World.Click("MphButton");
        Assert.Equal(RCC_Settings.Units.MPH, RCC_Settings.Instance.units);
        World.Click("RaceTab");
        World.Click("StartRaceButton");
        Until("Level_1");
        Engine.Frame();
        Assert.Equal("mph", Text("SpeedUnit"));
        Player.Key(KeyCode.Escape);
        World.Click("KmhButton");
        // Switching units from the in-race settings updates the HUD at once and saves
        // metricalSystem as 1.
        Assert.Equal("km/h", Text("SpeedUnit"));
        Assert.Equal(RCC_Settings.Units.KMH, RCC_Settings.Instance.units);
        Assert.Equal(1, PlayerPrefs.GetInt("metricalSystem"));
        // mph chosen, saved, and the game started again.
        World.Click("MphButton");
        // Points the prefs at a temporary file so the saved mph setting survives the menu reload.
        // The file is then deleted and the path reset to null.
        PlayerPrefs.file = System.IO.Path.GetTempFileName();
        PlayerPrefs.Save();
        World.Menu();
        System.IO.File.Delete(PlayerPrefs.file);
        PlayerPrefs.file = null;
        Assert.Equal(RCC_Settings.Units.MPH, RCC_Settings.Instance.units);
    }

    [Fact]
    public void AchievementsReachSteamOnceEach()
    {
        Race(1, 0);
        // Racing in the Desert stores only achievement 1 at first.
        Assert.Equal(new[] { A + "1" }, Stored());
        Player.Drive(1, 0);
        Engine.Run(1.5f);
        // Six alternating 0.6 s steers after a 1.5 s run-up build the combo to 6x.
        for (int i = 0; i < 6; i++)
        {
            Player.Drive(1, i % 2 == 0 ? 0.5f : -0.5f);
            Engine.Run(0.6f);
        }
        Assert.Equal("6x", Text("Combo"));
        Player.Key(KeyCode.Escape);
        World.Click("AgainButton");
        Until("Level_2");
        Engine.Frame();
        // Achievement 10 for the combo is stored once the restarted level has run a frame.
        Assert.Equal(new[] { A + "1", A + "10" }, Stored());
        // Each id from 0 to 14 is unlocked twice. Comparing the sorted lists makes any repeated
        // report lengthen the list and fail.
        for (int id = 0; id < 30; id++)
            AchievmentsController.UnlockAchievments(id % 15);
        string[] all = Enumerable.Range(1, 15).Where(n => n != 5 && n != 6).Select(n => A + n).ToArray();
        Assert.Equal(all.OrderBy(n => n), Stored().OrderBy(n => n));
    }

    [Fact]
    public void DriftScoringRulesBoundsBankingFailAndRaceOver()
    {
        GameManager game = Race(0, 0, 3);
        AngleCalculate player = game.playerCar.angleCalculate, bot = game.allCars[1].angleCalculate;
        // Fifty calls at these angles, followed by Points(0, 40), leave the HUD at total 0, combo
        // 1x and drift 2.
        foreach (float angle in new[] { 0.2f, -0.2f, 1f, -1f, 0.25f })
            for (int i = 0; i < 10; i++)
                player.Points(angle, 100);
        player.Points(0, 40);
        Assert.Equal("0 1x 2", Hud());
        player.Points(-0.5f, 100);
        Assert.Equal("0 2x 3", Hud());
        player.Points(0, 40);
        // The second Points(0, 40) banks the 3 drift points into the total and resets the combo.
        Assert.Equal("3 1x 0", Hud());
        Switch(player);
        player.Points(1.5f, 100);
        Assert.Equal("4 1x 0", Hud());
        Switch(player);
        Switch(bot);
        PointDisplay.SendFailEvent(game.allCars[1]);
        // A fail event for a bot resets only that bot's combo and leaves the player's HUD
        // unchanged.
        Assert.Equal(1, bot.kombo);
        Assert.Equal("4 2x 1", Hud());
        PointDisplay.SendFailEvent(game.playerCar);
        // The player's own fail empties the drift text and resets the combo to 1x, while the total
        // stays 4.
        Assert.Equal("4 1x ", Hud());
        Engine.Run(3);
        Assert.True(GameManager.IsRaceOver);
        Switch(player);
        PointDisplay.SendFailEvent(game.playerCar);
        player.Points(0, 40);
        // After the race is over, a fail no longer resets the combo, so it stays at 2x.
        Assert.Equal("2x", Text("Combo"));
    }

    [Fact]
    public void StandingsSortByPointsKeepTiesInOrderAndPlaceFollowsThePlayer()
    {
        GameManager game = Race();
        int[] points = { 5, 9, 7, 7 };
        for (int i = 0; i < 4; i++)
            game.allCars[i].angleCalculate.MainPoints = points[i];
        PointDisplay.SendRefreshTableEvent();
        // Points 5, 9, 7, 7 sort to cars 1, 2, 3, 0. The two sevens keep their original order, so
        // the sort is stable.
        Assert.Equal(new[] { 1, 2, 3, 0 }.Select(i => game.allCars[i]), Rows().Select(r => r.carControllerV3));
        Assert.Equal(new[] { "9", "7", "7", "5" }, Rows().Select(r => r.pointText.text));
        Assert.Equal("4/4", Text("Place"));
        game.playerCar.angleCalculate.MainPoints = 8;
        PointDisplay.SendRefreshTableEvent();
        Assert.Equal(new[] { "9", "8", "7", "7" }, Rows().Select(r => r.pointText.text));
        // With 8 the player sits between 9 and 7, in second place.
        Assert.Equal("2/4", Text("Place"));
        // A tie with the leader moves no row; the race end still reads the player's points.
        game.playerCar.angleCalculate.MainPoints = 9;
        GameManager.SendRaceOverEvent();
        Assert.Equal(9, PlayerTableDisplay.playerPoints);
    }

    [Fact]
    public void RaceEndKeepsAHigherRecordAndJudgesMoneyByTheBalanceBeforeTheRace()
    {
        GameManager game = Race(0, 1, 3);
        PlayerPrefs.SetInt("money", 4990);
        // A record far above anything this short race can score, so it must be left untouched.
        PlayerPrefs.SetInt("recordlevel0race1", 100000);
        AngleCalculate player = game.playerCar.angleCalculate;
        for (int i = 0; i < 20; i++)
            player.Points(i % 2 == 0 ? 0.9f : -0.9f, 100);
        player.Points(0, 40);
        int score = player.MainPoints;
        // The twenty alternating steps plus the bank are expected to score at least 10.
        Assert.True(score >= 10);
        Engine.Run(4);
        Assert.Equal(4990 + score, PlayerPrefs.GetInt("money"));
        Assert.Equal(100000, PlayerPrefs.GetInt("recordlevel0race1"));
        // The payout lifts the balance from 4990 to at least 5000, yet achievement 13 stays
        // unstored. It is judged on the balance from before the race.
        Assert.DoesNotContain(A + "13", Stored());
    }

    [Fact]
    public void SpawnPointsGoOutInIndexOrderUntilNoneIsLeft()
    {
        World.Menu();
        // Adds spawn points with indices 7 and -1 to the menu's own 0, 1 and 2, which Init sorts
        // ascending.
        foreach (int index in new[] { 7, -1 })
        {
            SpawnPoint extra = new GameObject("Extra").AddComponent<SpawnPoint>();
            extra.index = index;
            extra.tag = "spawnPoint";
        }
        SpawnManager spawns = new GameObject("Spawns").AddComponent<SpawnManager>();
        spawns.isMenu = true;
        spawns.Init();
        Assert.Equal(new[] { -1, 0, 1, 2, 7 }, spawns.SpawnPoints.Select(p => p.GetComponent<SpawnPoint>().index));
        // The player takes the fourth point in sorted order, index 2, leaving four free points.
        Assert.Equal(spawns.SpawnPoints[3].transform, spawns.GetPlayerSpawnPoint(3));
        Assert.Equal(4, spawns.GetEmptyCountOfSpawnsPoints());
        // AI cars get the free points in index order, skipping the player's 2. Once all are taken
        // the result is null and the free count is 0.
        Assert.Equal(new[] { -1, 0, 1, 7 }, Enumerable.Range(0, 4).Select(i => spawns.InitAISpawnPosition().GetComponent<SpawnPoint>().index));
        Assert.Null(spawns.InitAISpawnPosition());
        Assert.Equal(0, spawns.GetEmptyCountOfSpawnsPoints());
    }

    [Fact]
    public void AVideoBuildSpawnsItsOwnRace()
    {
        Pick(0, 0, 60);
        Until("Level_1");
        // The video flags are set after the level loads; the next frame spawns that build's own
        // race with four cars.
        ForVideo.s_Instance.isVideoBuild = true;
        ForVideo.s_Instance.races = Info(1, 1).racePrefab;
        Engine.Frame();
        Assert.Equal(new[] { "Canyon Run(Clone)" }, Children(GameObject.FindGameObjectWithTag("raceRoot").transform));
        Assert.Equal(4, GameManager.s_Instance.allCars.Count);
    }

    [Fact]
    public void PanelsFadeThroughTheirStatesOnUnscaledTime()
    {
        World.Menu();
        FadeUIGroup fade = UIManager.s_Instance._RacePanel.fadeManager;
        // Setting timeScale to 0 shows that the fade runs on unscaled time.
        Time.timeScale = 0;
        fade.FadeIn();
        Assert.True(fade.canvasGroup.interactable);
        Engine.Run(0.04f);
        Assert.Equal(FadeUIGroup.FadeInOut.FadeIn, fade.Status);
        // Alpha 0.4 after 0.04 s is a rate of about 10 per second, so the panel is Open by 0.12 s.
        Assert.Equal(0.4f, fade.canvasGroup.alpha, 3);
        Engine.Run(0.08f);
        Assert.Equal(FadeUIGroup.FadeInOut.Open, fade.Status);
        // While Open, an alpha lowered from outside is set back to 1 on the next frame.
        fade.canvasGroup.alpha = 0.3f;
        Engine.Frame();
        Assert.Equal(1f, fade.canvasGroup.alpha);
        fade.FadeOut();
        // FadeOut stops interaction and raycast blocking at once, before the alpha has moved.
        Assert.False(fade.canvasGroup.interactable || fade.canvasGroup.blocksRaycasts);
        Engine.Run(0.12f);
        Assert.Equal(FadeUIGroup.FadeInOut.Close, fade.Status);
        Assert.Equal(0f, fade.canvasGroup.alpha);
    }
}
