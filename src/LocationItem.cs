using UnityEngine;
using UnityEngine.UI;

//элемент ui для выбора локации
public class LocationItem : MonoBehaviour {
	//id локации
	public int locationId;
	//графические обьекты
	public GameObject selectedLocation;
	public Text locationNameText;

	/// <summary>
	/// locationId is passed to RacePanel as the location to switch to.
	/// </summary>
	public void ChangeLocation() { //изменить на данную локацию
		SingletonGameObject<UIManager>.s_Instance._RacePanel.ChangeLocation (locationId);
	}

	public void SetActive(bool isActive) { //сделать видимой
		if (isActive) {
			selectedLocation.SetActive (true);
		} else {
			selectedLocation.SetActive (false);
		}
	}
}
