using UnityEngine;

//смена машины с клавиатуры
public class ChangeCar : MonoBehaviour {

	/// <summary>
	/// Both arrow keys wrap around the car list.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown (KeyCode.LeftArrow)) { //по клавише влево

			SingletonGameObject<UIManager>.s_Instance._GaragePanel.PrevCar (); //смена машины на предыдущую
		}

		if (Input.GetKeyDown (KeyCode.RightArrow)) {//по клавише вправо
			SingletonGameObject<UIManager>.s_Instance._GaragePanel.NextCar ();//смена машины на следующую
		}
	}

}
