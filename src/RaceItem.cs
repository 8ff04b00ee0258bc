using UnityEngine;
using UnityEngine.UI;

//элемент ui для выбора гонки
public class RaceItem : MonoBehaviour {
	//id гонки
	public int raceId;

	//графические обьекты
	public GameObject selectedRace;
	public Text bestScoreText;
	public Text bestScoreValueText;
	public Image raceImage;

	/// <summary>
	/// The label is set again on each enable, so it uses the current language.
	/// </summary>
	private void OnEnable () {
		bestScoreText.text = Words.GetWords ("bestPoints");
	}

	/// <summary>
	/// raceId is passed to RacePanel as the race to switch to.
	/// </summary>
	public void ChangeRace() { //сменить на данную гонку
		SingletonGameObject<UIManager>.s_Instance._RacePanel.ChangeRace (raceId);
	}

	public void SetActive(bool isActive) { //сделать видимой
		if (isActive) {
			selectedRace.SetActive (true);
		} else {
			selectedRace.SetActive (false);
		}
	}

}
