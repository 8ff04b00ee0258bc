/*
 * Looks up display texts by key in one fixed English table and falls back to the key itself, so a
 * missing entry shows its key on screen rather than failing.
 */
using System.Collections.Generic;

/// <summary>
/// The game's English texts by key, for labels set from code and by TextChanger.
/// </summary>
public static class Words
{
    /// <summary>
    /// Built once with the class; lookups use the default case-sensitive string comparer, so "Time"
    /// misses the "time" entry and comes back unchanged.
    /// </summary>
    static Dictionary<string, string> words = new Dictionary<string, string>
    {
        { "time", "Time" },
        { "kmh", "km/h" },
        { "mh", "mph" },
        { "start", "Start!" },
        { "raceOver", "Race over" },
        { "driftScore", "Drift score" },
        { "changeCar", "Choose" },
        { "carSelected", "Selected" },
        { "place", "Place" },
        { "bestPoints", "Best points" },
        { "startRace", "Start race" },
        { "mainColor", "Main colour" },
        { "secondaryColor", "Secondary colour" },
        { "wheelsColor", "Wheels colour" },
        { "chooseColor", "Choose" },
        { "colorSelect", "Selected" },
        { "garage", "Garage" },
        { "race", "Race" },
        { "settings", "Settings" },
        { "music", "Music" },
        { "sound", "Sound" },
        { "units", "Speed units" },
        { "exitQuestion", "Are you sure you want to quit?" },
        { "yes", "Yes" },
        { "no", "No" },
        { "continue", "Continue" },
        { "again", "Again" },
        { "menu", "Menu" },
        { "loading", "Loading" },
        { "combo", "Combo" },
        { "points", "Points" },
    };

    /// <summary>
    /// An unknown key comes back as it is.
    /// </summary>
    public static string GetWords(string key)
    {
        string text;
        // TryGetValue returns false instead of throwing on an unknown key, though a null key still
        // throws ArgumentNullException.
        return words.TryGetValue(key, out text) ? text : key;
    }
}
