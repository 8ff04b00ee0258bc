/*
 * Drives the menu scenes through the World, Engine and Player helpers and checks both what the
 * player sees and what lands in PlayerPrefs. The small static helpers at the top look up scene
 * objects by name. Named, Text, Child and Marked throw when nothing matches, while Seen only
 * answers true or false. Paint reads a menu car part's colour and Clip names the clip on the
 * SoundsManager's AudioSource. Every test starts from World.Boot or World.Menu, then clicks,
 * presses keys or advances time with Engine.Run and asserts on the result.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// First picks the earliest match in SceneObjects order, so a duplicate name resolves to
    /// whichever object comes first, and a missing name throws InvalidOperationException.
    /// </summary>
    static GameObject Named(string name)
    {
        return Engine.SceneObjects().First(g => g.name == name);
    }

    /// <summary>
    /// Checks only the names in Player.Visible, so an object that exists but is hidden gives false
    /// instead of throwing.
    /// </summary>
    static bool Seen(string name)
    {
        return Player.Visible().Any(g => g.name == name);
    }

    static string Text(string name)
    {
        return Named(name).GetComponent<Text>().text;
    }

    /// <summary>
    /// Searches only direct children, passing each index from 0 to childCount - 1 to GetChild. A
    /// marker nested deeper than one level is not found.
    /// </summary>
    static GameObject Child(Transform parent, string name)
    {
        return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).First(t => t.name == name).gameObject;
    }

    /// <summary>
    /// Reads activeSelf, the marker's own flag, so the result does not depend on whether its
    /// parents are active.
    /// </summary>
    static bool Marked(string name, string marker)
    {
        return Child(Named(name).transform, marker).activeSelf;
    }

    /// <summary>
    /// The colour of a part (Body, Trim, Wheels) of the menu car with that carID.
    /// </summary>
    static Color Paint(int carID, string part)
    {
        // Cars are matched by carID rather than by scene order. Reading sharedMaterial avoids
        // Unity creating a per-renderer material copy just to read the colour.
        RCC_CarControllerV3 car = Object.FindObjectsOfType<RCC_CarControllerV3>().First(c => c._CarCharacteristic.carID == carID);
        return Child(car.transform, part).GetComponent<MeshRenderer>().sharedMaterial.GetColor("_Color");
    }

    static string Clip()
    {
        // The clip last assigned to the SoundsManager's AudioSource; this throws if no clip has
        // been assigned yet.
        return World.Find<SoundsManager>().GetComponent<AudioSource>().clip.name;
    }

    [Fact]
    public void BootLoadsDataWritesDefaultsStartsMusicAndOpensTheMenuAfterThreeSeconds()
    {
        World.Boot();
        // After 0.2 s the data lists are loaded and the first-launch defaults are written, and the
        // mixer fade has started.
        Engine.Run(0.2f);
        AllSceneManager all = World.Find<AllSceneManager>();
        Assert.Equal(new[] { "Street Coupe", "Drift Roadster", "Track Racer" }, all._CarDataManager.m_CarInformationList.Select(c => c.carName));
        Assert.Equal(new[] { "City", "Desert" }, all._LocationDataManager.m_LocationInformationList.Select(l => l.locationName));
        Assert.Equal(500, PlayerPrefs.GetInt("money"));
        // The defaults unlock colours 0 to 2 and leave colour 3 locked.
        Assert.Equal(new[] { 1, 1, 1, 0 }, Enumerable.Range(0, 4).Select(i => PlayerPrefs.GetInt("colorUnlock" + i)));
        Assert.Equal(1, PlayerPrefs.GetInt("metricalSystem"));
        // carIsLock 0 marks an unlocked car, so only car 0 starts unlocked.
        Assert.Equal(new[] { 0, 1, 1 }, Enumerable.Range(0, 3).Select(i => PlayerPrefs.GetInt("carIsLock" + i)));
        // Default colour indices are set per car: car 0 gets main 2, secondary 1, wheels 0, and
        // car 2 gets 0, 2, 1.
        Assert.Equal(new[] { 2, 1, 0 }, new[] { "carMainColor0", "carSecondaryColor0", "carWheelsColor0" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(new[] { 0, 2, 1 }, new[] { "carMainColor2", "carSecondaryColor2", "carWheelsColor2" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("musicVolume"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("soundVolume"));
        AudioSource music = World.Find<AudioManager>().GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Equal("menu", music.clip.name);
        // At 0.2 s the master volume is still partway through its fade, somewhere between -39 and
        // -10 dB. By 0.7 s it has reached 17.
        Assert.InRange(World.Mixer("masterVolume"), -39f, -10f);
        Engine.Run(0.5f);
        Assert.Equal(17f, World.Mixer("masterVolume"));
        // The scene is still StartScene at 3.0 s and is Menu by 3.2 s, which puts the switch at
        // about three seconds.
        Engine.Run(2.3f);
        Assert.Equal("StartScene", Engine.sceneName);
        Engine.Run(0.2f);
        Assert.Equal("Menu", Engine.sceneName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void GarageBrowsesCarsWithButtonsKeysAndTilesAndMovesTheCamera()
    {
        World.Menu();
        Assert.Equal("Street Coupe", Text("CarName"));
        Assert.True(Seen("CarSelected"));
        Assert.False(Seen("LockImage"));
        // Going back from the first car wraps round to the last one.
        World.Click("PrevCarButton");
        Assert.Equal("Track Racer", Text("CarName"));
        // Slider values are rounded to three decimals so float noise cannot break the exact
        // comparison.
        Assert.Equal(new[] { 0.9f, 0.8f, 0.6f }, new[] { "SpeedSlider", "AccelerationSlider", "HandlingSlider" }
            .Select(s => (float)System.Math.Round(Named(s).GetComponent<Slider>().value, 3)));
        Assert.True(Seen("LockImage"));
        Assert.True(Seen("BuyButton"));
        Assert.False(Seen("CarSelected") || Seen("ChooseCarButton"));
        Assert.Equal("3000", Text("Price"));
        World.Click("NextCarButton");
        Assert.Equal("Street Coupe", Text("CarName"));
        Player.Key(KeyCode.RightArrow);
        Assert.Equal("Drift Roadster", Text("CarName"));
        Player.Key(KeyCode.LeftArrow);
        Assert.Equal("Street Coupe", Text("CarName"));
        // Unlocking car 1 straight in PlayerPrefs makes its tile offer Choose instead of Buy.
        PlayerPrefs.SetInt("carIsLock1", 0);
        World.Click("CarTile1");
        Assert.Equal("Drift Roadster", Text("CarName"));
        Assert.True(Seen("ChooseCarButton"));
        Assert.False(Seen("BuyButton") || Seen("CarSelected") || Seen("LockImage"));
        // After 1.1 s the dolly has reached path position 1, the index of the shown car, and
        // CamPoint sits on CarSpot1.
        Engine.Run(1.1f);
        Assert.Equal(1f, World.Find<CinemachineTrackedDolly>().m_PathPosition);
        Assert.Equal(Named("CarSpot1").transform.position, Named("CamPoint").transform.position);
    }

    [Fact]
    public void BuyingACarNeedsItsPriceAndSelectsIt()
    {
        World.Menu();
        World.Click("CarTile1");
        Assert.Equal("500", Text("Money"));
        Assert.Equal(100, ((Color32)Named("Price").GetComponent<Text>().color).a);
        // Buying with too little money changes nothing. The balance text turns red and is blue
        // again within 0.2 s.
        World.Click("BuyButton");
        Assert.Equal(1, PlayerPrefs.GetInt("carIsLock1"));
        Assert.Equal(500, PlayerPrefs.GetInt("money"));
        Assert.True(Seen("BuyButton"));
        Text money = Named("Money").GetComponent<Text>();
        Assert.Equal((Color)ColorMethods.redColor, money.color);
        Engine.Run(0.2f);
        Assert.Equal((Color)ColorMethods.blueColor, money.color);

        // With exactly 1000 the purchase leaves the balance at 0, so car 1 costs 1000.
        PlayerPrefs.SetInt("money", 1000);
        // Switching to another tile and back makes the price shown for car 1 reflect the new
        // balance.
        World.Click("CarTile2");
        World.Click("CarTile1");
        Assert.Equal(255, ((Color32)Named("Price").GetComponent<Text>().color).a);
        World.Click("BuyButton");
        Assert.Equal(0, PlayerPrefs.GetInt("carIsLock1"));
        Assert.Equal(1, PlayerPrefs.GetInt("carIsLock2"));
        Assert.Equal(0, PlayerPrefs.GetInt("money"));
        Assert.Equal("0", Text("Money"));
        // A purchase also selects the car, which is why CarSelected shows instead of the Choose
        // button.
        Assert.Equal(1, PlayerPrefs.GetInt("selectedCar"));
        Assert.True(Seen("CarSelected"));
        Assert.False(Seen("BuyButton") || Seen("LockImage"));
        Assert.Equal("buyCar", Clip());
    }

    [Fact]
    public void ChosenCarIsSavedAndDrivenInTheRace()
    {
        World.Menu();
        // Unlocks car 2 so it can be chosen without buying it.
        PlayerPrefs.SetInt("carIsLock2", 0);
        World.Click("CarTile2");
        World.Click("ChooseCarButton");
        Assert.Equal(2, PlayerPrefs.GetInt("selectedCar"));
        Assert.True(Seen("CarSelected"));
        Assert.False(Seen("ChooseCarButton"));
        World.Click("RaceTab");
        World.Click("StartRaceButton");
        Engine.Run(2.5f);
        Assert.Equal("Level_1", Engine.sceneName);
        Assert.Equal(2, World.Find<GameManager>().playerCar._CarCharacteristic.carID);
        // The spawned player car must be the same instance that RCC_SceneManager treats as the
        // active player vehicle.
        Assert.Same(World.Find<GameManager>().playerCar, RCC_SceneManager.Instance.activePlayerVehicle);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ColourPickerSwitchesSlotsBuysAndPaintsTheCar()
    {
        World.Menu();
        Assert.Equal(Color.blue, Paint(0, "Body"));
        Assert.Equal("Main colour", Text("ColorSlot"));
        // Colour5 is locked, so its tile offers an unlock button carrying the price 500.
        World.Click("Colour5");
        Assert.True(Seen("UnlockColorButton"));
        Assert.Equal("500", Text("UnlockColorButton"));
        Assert.False(Seen("ChooseColorButton") || Seen("ColorChosen"));
        // Colour1 is unlocked but is not the current slot's colour, so Choose is offered instead.
        World.Click("Colour1");
        Assert.True(Seen("ChooseColorButton"));
        Assert.False(Seen("UnlockColorButton") || Seen("ColorChosen"));
        World.Click("NextColorSlotButton");
        Assert.Equal("Secondary colour", Text("ColorSlot"));
        // Car 0's default secondary colour is 1, so in the secondary slot Colour1 is already
        // marked and clicking it shows ColorChosen.
        Assert.True(Marked("Colour1", "Chosen"));
        World.Click("Colour1");
        Assert.True(Seen("ColorChosen"));
        Assert.False(Seen("UnlockColorButton") || Seen("ChooseColorButton"));
        World.Click("NextColorSlotButton");
        Assert.Equal("Wheels colour", Text("ColorSlot"));
        // The slots cycle Main, Secondary, Wheels and wrap in both directions. The final Next
        // leaves the picker back on Main.
        World.Click("NextColorSlotButton");
        Assert.Equal("Main colour", Text("ColorSlot"));
        World.Click("PrevColorSlotButton");
        Assert.Equal("Wheels colour", Text("ColorSlot"));
        World.Click("NextColorSlotButton");

        World.Click("Colour5");
        // Unlocking spends the whole 500 balance, applies green straight away and saves index 5 as
        // the main colour.
        World.Click("UnlockColorButton");
        Assert.Equal(0, PlayerPrefs.GetInt("money"));
        Assert.Equal(1, PlayerPrefs.GetInt("colorUnlock5"));
        Assert.False(Marked("Colour5", "Locked"));
        Assert.Equal(Color.green, Paint(0, "Body"));
        Assert.Equal(5, PlayerPrefs.GetInt("carMainColor0"));

        World.Click("Colour2");
        World.Click("ChooseColorButton");
        Assert.Equal(Color.blue, Paint(0, "Body"));
        Assert.Equal(2, PlayerPrefs.GetInt("carMainColor0"));
        Assert.True(Seen("ColorChosen"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void EscOpensTheExitPanelNoClosesItYesQuits()
    {
        World.Menu();
        Assert.False(Seen("ExitYesButton"));
        Player.Key(KeyCode.Escape);
        Assert.True(Seen("ExitQuestion") && Seen("ExitYesButton"));
        World.Click("ExitNoButton");
        Assert.False(Seen("ExitYesButton"));
        Assert.False(Engine.quit);
        Player.Key(KeyCode.Escape);
        World.Click("ExitYesButton");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MenuTabsOpenOnePanelAndHighlightTheirTab()
    {
        World.Menu();
        string[] tabs = { "GarageTab", "RaceTab", "SettingsTab" }, panels = { "CarName", "LocationName", "MusicSlider" };
        // The value -1 checks the opening state without a click, and Math.Max maps it to index 0,
        // the garage. The loop then opens Race, Settings and Garage in turn.
        foreach (int open in new[] { -1, 1, 2, 0 })
        {
            if (open >= 0) World.Click(tabs[open]);
            for (int i = 0; i < 3; i++)
            {
                bool chosen = i == System.Math.Max(open, 0);
                Assert.Equal(chosen, Seen(panels[i]));
                Assert.Equal(chosen, Marked(tabs[i], "Chosen"));
                // Only the open tab is blue, with its Chosen marker on; every other tab is grey
                // with its marker off.
                Assert.Equal(chosen ? (Color)ColorMethods.blueColor : ColorMethods.greyColor, Named(tabs[i]).GetComponent<Text>().color);
            }
        }
    }

    [Fact]
    public void EachButtonSoundTypePlaysItsClip()
    {
        World.Menu();
        PlaySounds sounds = Named("GarageTab").GetComponent<PlaySounds>();
        string[] clips = { "tap", "changeCar", "buyCar" };
        for (int i = 0; i < clips.Length; i++)
        {
            // Casting the loop index ties typeSound values 0, 1 and 2 to the clips tap, changeCar
            // and buyCar, so reordering that enum breaks this test.
            sounds.currentTypeSound = (typeSound)i;
            World.Click("GarageTab");
            Assert.Equal(clips[i], Clip());
            Assert.True(World.Find<SoundsManager>().GetComponent<AudioSource>().isPlaying);
        }
    }

    [Fact]
    public void ColourChoicesAreKeptPerCarAndSlot()
    {
        World.Menu();
        // Unlocks colour 8 directly so it can be chosen without paying.
        PlayerPrefs.SetInt("colorUnlock8", 1);
        World.Click("NextColorSlotButton");
        World.Click("Colour8");
        World.Click("ChooseColorButton");
        // The selected slot stays Secondary across the car switch, so Colour2 becomes car 1's
        // secondary colour while car 0 keeps 8.
        World.Click("CarTile1");
        World.Click("Colour2");
        World.Click("ChooseColorButton");
        Assert.Equal(new[] { 2, 8, 0 }, new[] { "carMainColor0", "carSecondaryColor0", "carWheelsColor0" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(new[] { 1, 2, 2 }, new[] { "carMainColor1", "carSecondaryColor1", "carWheelsColor1" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(Color.magenta, Paint(0, "Trim"));
        Assert.Equal(Color.blue, Paint(0, "Body"));
        Assert.Equal(Color.blue, Paint(1, "Trim"));
        Assert.Equal(Color.white, Paint(1, "Body"));
        // Back in the Main slot for car 1, the marker follows car 1's saved main colour 1 rather
        // than the colour last clicked.
        World.Click("PrevColorSlotButton");
        Assert.True(Marked("Colour1", "Chosen"));
        Assert.False(Marked("Colour2", "Chosen"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ShortFundsForAColourBuyNothingAndFlashTheBalance()
    {
        World.Menu();
        // 499 is one short of the 500 unlock price.
        PlayerPrefs.SetInt("money", 499);
        World.Click("Colour5");
        World.Click("UnlockColorButton");
        Assert.Equal(0, PlayerPrefs.GetInt("colorUnlock5"));
        Assert.Equal(499, PlayerPrefs.GetInt("money"));
        Assert.Equal(Color.blue, Paint(0, "Body"));
        Assert.True(Seen("UnlockColorButton"));
        Assert.Equal((Color)ColorMethods.redColor, Named("Money").GetComponent<Text>().color);
    }

    [Fact]
    public void FirstLaunchDefaultsAreNotWrittenAgain()
    {
        World.Boot();
        // firstLaunch is set before any frame runs, so the defaults are skipped. The money stays
        // 42, colorUnlock0 stays 0 instead of 1, and the main colour index 3 paints the body cyan.
        PlayerPrefs.SetInt("firstLaunch", 1);
        PlayerPrefs.SetInt("money", 42);
        PlayerPrefs.SetInt("carMainColor0", 3);
        Engine.Run(3.5f);
        Assert.Equal("Menu", Engine.sceneName);
        Assert.Equal(42, PlayerPrefs.GetInt("money"));
        Assert.Equal("42", Text("Money"));
        Assert.Equal(0, PlayerPrefs.GetInt("colorUnlock0"));
        Assert.Equal(Color.cyan, Paint(0, "Body"));
    }

    [Fact]
    public void EscClosesTheNewestOpenPanelBeforeOpeningAgain()
    {
        World.Menu();
        Player.Key(KeyCode.Escape);
        Assert.True(Seen("ExitYesButton"));
        // A second Escape closes the open exit panel rather than opening another one; the third
        // opens it again.
        Player.Key(KeyCode.Escape);
        Assert.False(Seen("ExitYesButton"));
        Player.Key(KeyCode.Escape);
        Assert.True(Seen("ExitYesButton"));
    }
}
