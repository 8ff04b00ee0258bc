using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Same pattern as CarDataManager: loads location assets and mirrors them into PlayerPrefs under
/// "LocationList".
/// </summary>
public class LocationDataManager : MonoBehaviour {

	[System.NonSerialized]
	LocationInformationList m_LocationInformation;

	public List<LocationInformation> m_LocationInformationList;

	//initialize
	public void Init() {
		//Load resources assets of LocationInformation
		m_LocationInformation = (LocationInformationList)Resources.Load("races/NewLocationInformationList");
		// Must follow the Resources.Load, because LoadInGame reads m_LocationInformation.
		LoadInGame ();
	}

	//save location information to string
	string SaveToString() {
		// The NonSerialized asset field is skipped, so only the public list is written.
		return JsonUtility.ToJson(this);
	}

	//load with string
	void Load(string savedData) {
		JsonUtility.FromJsonOverwrite(savedData,this );
	}

	//save LocationInformation in playerPrefs 
	void SaveLocationInformation() {
		//convert all location information to string and save it to playerPrefs
		PlayerPrefs.SetString("LocationList", SaveToString());

		Debug.Log("Init LocationList data " + SaveToString());
	}

	//load from resources
	public void LoadInGame() {
			Debug.Log("load LocationList from resources");
			//load the LocationInformation list and save it
			m_LocationInformationList = m_LocationInformation.locationList;
			// Each run replaces any earlier "LocationList" value.
			SaveLocationInformation();

	}

	//get the locationInformation with locationID
	public LocationInformation GetLocationInformation(int locationID){
		// locationID is used as a list index, not matched against LocationInformation.locationID.
		return m_LocationInformationList[locationID];
	}

}
