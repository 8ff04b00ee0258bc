/*
 * Holds the current location and race indices as static fields and uses them to pick the active
 * RaceInformation and to build record keys in PlayerPrefs.
 */
using UnityEngine;

public class RacemainCharacteristics : MonoBehaviour
{
    public static int currentRaceID = 0;
    public static int currentTypeLocation = 0; //0-city, 1-desert

    public static RaceInformation GetActualRaceInformation()
    {
        return SingletonGameObject<AllSceneManager>.s_Instance._LocationDataManager.m_LocationInformationList[currentTypeLocation]._RaceInformation[currentRaceID];
    }

    public static void SaveResult(int _points)
    {


        // Key example: location 1 and race 2 give recordlevel1race2; the value is overwritten
        // whatever it held.
        PlayerPrefs.SetInt("recordlevel" + currentTypeLocation.ToString() + "race" + currentRaceID.ToString(), _points);
    }

    public static int GetRecord()
    {
        return PlayerPrefs.GetInt("recordlevel" + currentTypeLocation.ToString() + "race" + currentRaceID.ToString(), 0);
    }
    public static int GetRecord(int _typeLocation, int _raceID)
    {
        return PlayerPrefs.GetInt("recordlevel" + _typeLocation.ToString() + "race" + _raceID.ToString(), 0);
    }

    public static typeOfLocation GetTypeOfLocation()
    {
        switch (currentTypeLocation)
        {
            case 0:
                return typeOfLocation.city;
            case 1:
                return typeOfLocation.desert;
        }
        // Any index other than 0 or 1 falls back to city.
        return typeOfLocation.city;
    }
}
