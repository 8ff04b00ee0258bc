using UnityEngine;
using UnityEngine.UI;


//таймер
public class TimerDisplay : MonoBehaviour {

	public Text timerText; //обект для вывода времени

	void Update () {

		// Outside a race the text keeps its last value.
		if (!GameManager.IsStartRace)
			return;
		timerText.text = Timer.timeValue; //вывод на картинку
	}


}
