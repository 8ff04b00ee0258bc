/*
 * Menu panel for choosing a location and a race inside it, using
 * LocationDataManager.m_LocationInformationList. The choice is kept in the static fields
 * RacemainCharacteristics.currentTypeLocation and currentRaceID, which StartRaceButton reads. Init
 * runs once scene initialization is done, finds the menu location root by tag and opens location
 * 0. Each location change rebuilds the race buttons, raises changeLocationEvent, replaces the
 * shown location model and selects race 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RacePanel : PanelBase
{
    public delegate void IntAction(int _locationId);
    public static IntAction changeLocationEvent;
    public Transform raceItemsRoot;
    public RaceItem raceItemPrefab;
    public Text locationNameText;
    public Text numberOfLocationText;
    public List<LocationItem> locationItems;
    public List<RaceItem> raceItems;
    GameObject currentLocationObject, locationRoot;
    
    public override void OnEnable()
    {
        base.OnEnable();
    }
    public override void OnDisable()
    {
        base.OnDisable();
        // Start may have subscribed Init to allInitEvent, so it is removed here.
        AllSceneManager.allInitEvent -= Init;
    }
    public override void Start()
    {
        base.Start();
        if(!AllSceneManager.isInit) AllSceneManager.allInitEvent += Init;
        else Init();
    }
    public override void Init()
    {
        base.Init();
        locationRoot = GameObject.FindGameObjectWithTag("locationInMenuRoot");
        RacemainCharacteristics.currentTypeLocation = 0;
        ChangeLocation(RacemainCharacteristics.currentTypeLocation);
    }
    public void PrevLocation()
    {
        // Steps back one location, wrapping from the first to the last; with 3 locations, 0 goes
        // to 2.
        if (RacemainCharacteristics.currentTypeLocation - 1 > -1)
            RacemainCharacteristics.currentTypeLocation--;
        else
            RacemainCharacteristics.currentTypeLocation = AllSceneManager.s_Instance._LocationDataManager.m_LocationInformationList.Count - 1;
        ChangeLocation(RacemainCharacteristics.currentTypeLocation);
    }
    public void NextLocation()
    {
        // Steps forward one location, wrapping past the last back to 0; with 3 locations, 2 goes
        // to 0.
        if (RacemainCharacteristics.currentTypeLocation + 1 < AllSceneManager.s_Instance._LocationDataManager.m_LocationInformationList.Count)
            RacemainCharacteristics.currentTypeLocation++;
        else
            RacemainCharacteristics.currentTypeLocation = 0;
        ChangeLocation(RacemainCharacteristics.currentTypeLocation);
    }
    /// <summary>
    /// _locationId must be a valid index, and Init must already have found locationRoot. The
    /// previous location model is destroyed before the new prefab is spawned, so only one is shown
    /// at a time.
    /// </summary>
    public void ChangeLocation(int _locationId)
    {
        locationNameText.text = AllSceneManager.s_Instance._LocationDataManager.m_LocationInformationList[_locationId].locationName;
        CreateRaceButtons(_locationId);
        SendChangeLocationEvent(_locationId);
        numberOfLocationText.text = (_locationId + 1).ToString() + "/" + AllSceneManager.s_Instance._LocationDataManager.m_LocationInformationList.Count.ToString();
        RacemainCharacteristics.currentTypeLocation = _locationId;
        if (currentLocationObject != null) Destroy(currentLocationObject);
        GameObject _objectSpawn = Instantiate(AllSceneManager.s_Instance._LocationDataManager.m_LocationInformationList[_locationId].locationPrefab);
        _objectSpawn.transform.SetParent(locationRoot.transform);
        _objectSpawn.transform.localScale = Vector3.one;
        _objectSpawn.transform.localPosition = Vector3.zero;
        currentLocationObject = _objectSpawn;
        // Selects the first race, which indexes raceItems[0], so every location needs at least one
        // race.
        ChangeRace(0);
    }

    private void CreateRaceButtons(int currentLocation)
    {
        // Old buttons are destroyed and the list is emptied before rebuilding, so raceItems always
        // matches the races of the current location and each raceId equals its list index.
        for (int i = 0; i < raceItems.Count; i++)
            Destroy(raceItems[i].gameObject);

        raceItems.RemoveRange(0, raceItems.Count);
        for (int i = 0; i < AllSceneManager.s_Instance._LocationDataManager.m_LocationInformationList[currentLocation]._RaceInformation.Count; i++)
        {
            RaceItem _item = Instantiate(raceItemPrefab);
            _item.transform.SetParent(raceItemsRoot);
            _item.transform.localScale = Vector2.one;
            _item.raceId = i;
            // The best score shown is the saved record for this location and race pair.
            _item.bestScoreValueText.text = RacemainCharacteristics.GetRecord(currentLocation, i).ToString();
            _item.raceImage.sprite = AllSceneManager.s_Instance._LocationDataManager.m_LocationInformationList[currentLocation]._RaceInformation[i].raceImage;
            // SetNativeSize resizes the image to its sprite, and the image is then re-centred in
            // its button.
            _item.raceImage.SetNativeSize();
            _item.raceImage.rectTransform.anchoredPosition = Vector2.zero;
            raceItems.Add(_item);
        }
    }
    public void ChangeRace(int _raceID)
    {
        // Every row is first dimmed to half-transparent white and deselected; the chosen row is
        // then set to full white with its selection marker on. _raceID must be a valid index into
        // raceItems.
        for (int i = 0; i < raceItems.Count; i++)
        {
            raceItems[i].selectedRace.SetActive(false);
            raceItems[i].bestScoreText.color = new Color(1, 1, 1, 0.5f);
            raceItems[i].bestScoreValueText.color = new Color(1, 1, 1, 0.5f);
        }
        raceItems[_raceID].bestScoreText.color = Color.white;
        raceItems[_raceID].bestScoreValueText.color = Color.white;
        raceItems[_raceID].selectedRace.SetActive(true);
        RacemainCharacteristics.currentRaceID = _raceID;
    }

    /// <summary>
    /// The null check avoids invoking the event when it has no subscribers.
    /// </summary>
    public static void SendChangeLocationEvent(int _locationId)
    {
        if (changeLocationEvent != null)
        {
            changeLocationEvent(_locationId);
        }
    }
}
