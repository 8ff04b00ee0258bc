using UnityEngine;
using UnityEngine.UI;

//элемент ui для выбора машины
public class CarItem : MonoBehaviour {
	//id машины
	public int carId;
	//доп графика
	public GameObject selectedCar;
	public Text carNameText;

	/// <summary>
	/// carId is an index into the car data list.
	/// </summary>
	public void ChangeCar() { //изменить на выбранную машину
		SingletonGameObject<UIManager>.s_Instance._GaragePanel.ChangeCar (carId);
	}

	public void SetActive(bool isActive) { //сделать видимой
		if (isActive) {
			selectedCar.SetActive (true);
		} else {
			selectedCar.SetActive (false);
		}
	}
}
