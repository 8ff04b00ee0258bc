using UnityEngine;
using UnityEngine.UI;

//кнопки смену скорости в разных единицах измерения
public class ChangeMetricalButtons : MonoBehaviour {
	//слоты для графческих объектов
	public GameObject activeImage;
	public GameObject noActiveImage;
	public Text buttonText;

}
