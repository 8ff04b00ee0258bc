/// <summary>
/// Small named value sets for car side, music clip, window, paint slot, scene, location, sound
/// effect and menu tab.
/// </summary>
public enum carType { playerCar, enemyCar }

public enum typeClip { menu, level }

public enum typeWindow { settingsPanel }

public enum typeSelectorColor { mainColor, secondaryColor, wheelsColor }

public enum SceneEnum { menu, level1, level2 }

public enum typeOfLocation { city, desert }

public enum typeSound { tap, selectCar, buyCar }

public enum typeButtons { garage, race, setting }

public enum typeAudioZones { }
