using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the car list loaded from resources and writes it to PlayerPrefs as JSON; Init must run
/// before GetCarInformation.
/// </summary>
public class CarDataManager : MonoBehaviour {

	[System.NonSerialized]
	CarInformationList m_CarInformation;

	public List<CarInformation> m_CarInformationList;

	//initialize
	public void Init() {
		//Load resources assets of CarInformation
		m_CarInformation = (CarInformationList)Resources.Load("Cars/NewCarInformationList");
		// LoadInGame dereferences m_CarInformation, so the resource must load first or this
		// throws.
		LoadInGame ();
	}

	//save car information to string
	string SaveToString() {
		// Serializes this component's serializable fields, so the NonSerialized asset reference is
		// left out.
		return JsonUtility.ToJson(this);
	}

	//load with string
	void Load(string savedData) {
		JsonUtility.FromJsonOverwrite(savedData,this );
	}

	//save CarInformation in playerPrefs 
	void SaveCarInformation() {
		//convert all car information to string and save it to playerPrefs
		PlayerPrefs.SetString("CarList", SaveToString());

		Debug.Log("Init CarList data " + SaveToString());
	}

	//load from resources
	public void LoadInGame() {
			Debug.Log("load CarList from resources");
			//load the CarInformation list and save it
			m_CarInformationList = m_CarInformation.carList;
			// Every load overwrites the "CarList" key, so nothing from an earlier save is read
			// back here.
			SaveCarInformation();

	}

	//get the carInformation with carID
	public CarInformation GetCarInformation(int carID){
		// carID is a list index, so it must lie in 0..Count-1 or this throws.
		return m_CarInformationList[carID];
	}

}
