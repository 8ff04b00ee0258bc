/// <summary>
/// PlayerPrefs key names shared across scripts. The per-car colour keys get the car ID appended, so
/// car 2's main colour is stored under carMainColor2 and each car keeps its own colours.
/// </summary>
public class Prefs {
    //*****PREFS*****
    public const string firstLaunch = "firstLaunch";
    public const string carMainColor = "carMainColor";
    public const string carSecondaryColor = "carSecondaryColor";
    public const string carWheelsColor = "carWheelsColor";
    public const string selectedCar = "selectedCar";
    public const string colorUnlock = "colorUnlock";
    public const string metricalSystem = "metricalSystem";
    public const string carIsLock = "carIsLock";
    public const string money = "money";
    public const string musicVolume = "musicVolume";
    public const string soundVolume = "soundVolume";
    public const string race = "race";
    public const string level = "level";
    public const string record = "record";
}
