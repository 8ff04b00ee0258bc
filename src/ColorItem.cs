/*
 * Drives one color swatch in the color picker: on enable it paints its background from
 * ColorMethods.colors by colorID and subscribes to ColorManager's selector, choose and buy events.
 * Each handler compares the broadcast color id with its own, updates the isChose and isSelected
 * flags and calls UpdateVisual, which sets the lock, chosen, selector and block overlays. A tap
 * only broadcasts a selector move, and the swatch changes state when that event comes back.
 */
using UnityEngine;
using UnityEngine.UI;

//обьекты ui для выбора цвета
public class ColorItem : MonoBehaviour {

	//id цвета
	public int colorID;

	//поля для элементов ui
	public Image backImage;
	public GameObject selector;
	public GameObject changedItem;
	public GameObject locked;
	public GameObject block;


	public bool isLock; //ли элемент заблокирован?
	public bool isChose; //выбран ли элемент?
	public bool isSelected; //нажат ли элемент?


	private void OnEnable () {
		backImage.color = ColorMethods.colors [colorID];
		ColorManager.moveSelectorEvent += MoveSelector;
		ColorManager.changeMainColorEvent += ChooseColor;
		ColorManager.changeSecondaryColorEvent += ChooseColor;
		ColorManager.changeWheelsColorEvent += ChooseColor;
		ColorManager.buyColorEvent += UnlockColor;
		Init ();
	}

	/// <summary>
	/// Unsubscribing here stops the static events from calling swatches that are disabled.
	/// </summary>
	private void OnDisable () {
		ColorManager.changeMainColorEvent -= ChooseColor;
		ColorManager.moveSelectorEvent -= MoveSelector;
		ColorManager.changeSecondaryColorEvent -= ChooseColor;
		ColorManager.changeWheelsColorEvent -= ChooseColor;
		ColorManager.buyColorEvent -= UnlockColor;
	}

	public void ChangeColor () { //сменить цвет у выделенной машины на данный
		ColorManager.SendMoveSelectorEvent (colorID);
	}

	private void Init () {
		UpdateVisual ();
	}

	public void ChooseColor (int _colorID, int _carID) { //изменит цвет на данный
		if (_colorID == colorID) {
			isChose = true;
			// Choosing also selects this swatch, so a chosen swatch stays selected until another
			// selector event arrives.
			MoveSelector (_colorID);
		} else {
			isChose = false;
		}
		UpdateVisual ();
	}

	void MoveSelector (int _colorID) { //смещение селектора
		if (colorID == _colorID) {
			isSelected = true;
		} else {
			isSelected = false;
		}
		UpdateVisual ();
	}

	void UnlockColor (int _colorID) { // открыть этот цвет
		if (colorID == _colorID) {
			isLock = false;
		}
		UpdateVisual ();
	}

	public void UpdateVisual () { //обновить все обьекты ui
		// The lock state is read again from PlayerPrefs on every update: unlocked only when
		// "colorUnlock" plus the color id holds 1.
		if (PlayerPrefs.GetInt ("colorUnlock" + colorID) == 1) {
			isLock = false;
		} else {
			isLock = true;
		}

		if (isLock) {
			locked.SetActive (true);
		} else {
			locked.SetActive (false);
		}

		if (isChose) {
			changedItem.SetActive (true);
			block.SetActive (false);
		} else {
			changedItem.SetActive (false);
			block.SetActive (true);
		}

		// The selector outranks block: a selected swatch hides block even if not chosen, and a
		// chosen but unselected one hides both selector and block.
		if (isSelected) {
			selector.SetActive (true);
			block.SetActive (false);
		} else if (!isChose) {
			selector.SetActive (false);
			block.SetActive (true);
		} else {
			selector.SetActive (false);
			block.SetActive (false);
		}
	}
}
