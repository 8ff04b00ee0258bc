/*
 * Asset describing one race: ID, preview image, prefab, record, name and time.
 */
using UnityEngine;

public class RaceInformation :ScriptableObject {
    public int raceId;
    public Sprite raceImage;
    public Race racePrefab;
    public int raceRecord;
    public string raceName;

    public int timeRace;
}
