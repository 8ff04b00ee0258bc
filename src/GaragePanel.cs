using UnityEngine;
using UnityEngine.UI;

//окно гаража
public class GaragePanel : PanelBase {
	public delegate void IntAction (int _carId);

	public static IntAction changeCarEvent;
	public delegate void Action ();
	public static Action choseLockCarEvent;

	/// <summary>
	/// currentCarID is the saved car and selectedCarID the one being browsed; only the
	/// parameterless ChangeCar saves it.
	/// </summary>
	public static int currentCarID; //нынешний id машины выбранной в лобби
	public static int selectedCarID; //id новой выбранной машины (в процессе выбора)

	public Text carNameText; //вывод названия машины
	public Slider speedSlider;
	public Slider accelerationSlider;
	public Slider handlingSlider;
	public GameObject buyCarButton; //кнопка покупки машины
	public GameObject selectedCar; //строка синигифицирующая, что машина уже выбрана
	public GameObject changeCarButton; //кнопка выбора машины
	public Text buyCarText; //кнопка покупки
	public Text selectedCarText; //выбор машины
	public Text changeCarText; //кнопка выбора машины
	public GameObject lockImage; //картинка блокировки
	public Sprite buyButtonSprite; //спрайт для неактивной кнопки покупки
	public Sprite selectedCarSprite; //спрайт для активной кнопки покупки

	public override void OnEnable () {
		base.OnEnable ();
		changeCarText.text = Words.GetWords ("changeCar");
		selectedCarText.text = Words.GetWords ("carSelected");
	}

	public override void OnDisable () {
		base.OnDisable ();
		AllSceneManager.allInitEvent -= Init;
	}

	public override void Start () {
		base.Start ();
		if (!AllSceneManager.isInit) {
			AllSceneManager.allInitEvent += Init;
		} else {
			Init ();
		}
	}

	public override void Init () {
		base.Init ();
		// A missing key gives 0, the first car.
		currentCarID = PlayerPrefs.GetInt ("selectedCar"); //синхранение нынешнего имени машины в PlayerPref
		selectedCarID = PlayerPrefs.GetInt ("selectedCar");

		ChangeCar (selectedCarID); //смена машины
	}

	/// <summary>
	/// Updates the display and sends the change event without saving the choice.
	/// </summary>
	public void ChangeCar (int _carId) { //смена машины
		selectedCarID = _carId;
		carNameText.text = SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList [_carId].carName;
		// Stats are shown offset by one, so speedCar 3 puts the slider at 2.
		speedSlider.value = SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList [_carId].speedCar - 1;
		accelerationSlider.value = SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList [_carId].accelerationCar - 1;
		handlingSlider.value = SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList [_carId].handlingCar - 1;

		CheckUnlockCar ();

		SendChangeCarEvent (_carId);
	}

	public void NextCar () { //смена машины на следующую в списке
		// Past the last car it wraps to 0.
		if (selectedCarID + 1 < SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList.Count) {
			selectedCarID++;
		} else {
			selectedCarID = 0;
		}
		ChangeCar (selectedCarID);
	}

	public void PrevCar () { //смена машины на предыдущую в списке
		// Before car 0 it wraps to the last car.
		if (selectedCarID - 1 != -1) {
			selectedCarID--;
		} else {
			selectedCarID = SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList.Count - 1;
		}
		ChangeCar (selectedCarID);
	}


	void CheckUnlockCar () { //проверка открытости машины
		if (CarsMainCharacteristics.IsLockCar (selectedCarID)) {
			ShowBuyButton ();
			SendChoseLockCarEvent ();
			lockImage.SetActive (true);
			print ("car is lock");
		} else {
			lockImage.SetActive (false);
			// An unlocked car shows as selected only if it is the saved one; otherwise the choose
			// button shows.
			if (PlayerPrefs.GetInt ("selectedCar") == selectedCarID)
			{
				ShowSelectedCar ();
			}
			else
			{
				ShowChangeCarButton ();
			}
		}
	}

	/// <summary>
	/// On purchase the car is unlocked, paid for and made the saved car in one step. Buying car 1
	/// or 2 unlocks achievement 1 or 2.
	/// </summary>
	public void UnlockCar () { //открыть машину
		int carPrice = SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList [selectedCarID].price;
		if (MoneyManager.CanBuyItem (carPrice)) { //если денег хватает и машина не открыта
			PlayerPrefs.SetInt ("carIsLock" + selectedCarID.ToString (), 0);
			MoneyManager.DebetMoney (carPrice);
			MoneyManager.SendBuyEvent ();
			ChangeCar (); //смена машины
			ShowSelectedCar (); // показать выбранную машину
			SingletonGameObject<AllSceneManager>.s_Instance._AudioManager._SoundsManager.PlayBuyCar ();
			lockImage.SetActive (false);

			if (selectedCarID == 1) {
				AchievmentsController.UnlockAchievments (1);
			}
			if (selectedCarID == 2) {
				AchievmentsController.UnlockAchievments (2);
			}
		} else {
			SingletonGameObject<AllSceneManager>.s_Instance._AudioManager._SoundsManager.PlayTap ();
		}
	}

	/// <summary>
	/// Saves the browsed car as the current one and announces it.
	/// </summary>
	public void ChangeCar () { //смена машины
		currentCarID = selectedCarID;
		PlayerPrefs.SetInt ("selectedCar", currentCarID);
		SendChangeCarEvent (currentCarID);
		ShowSelectedCar ();
		SingletonGameObject<AllSceneManager>.s_Instance._AudioManager._SoundsManager.PlayChangeCar ();
	}

	void ShowBuyButton () { // показать кнопку активности машины
		int carPrice = SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList [selectedCarID].price;
		// Unaffordable prices get the dimmed sprite and text at alpha 100 of 255, but the button
		// stays visible; a price equal to the balance counts as affordable.
		if (carPrice > MoneyManager.Money) {
			buyCarButton.GetComponent<Image> ().sprite = selectedCarSprite;
			buyCarText.color = ColorMethods.greyColor;
		} else {
			buyCarButton.GetComponent<Image> ().sprite = buyButtonSprite;
			buyCarText.color = Color.white;
		}
			buyCarText.text = carPrice.ToString ();
			buyCarButton.SetActive (true);
			selectedCar.SetActive (false);
			changeCarButton.SetActive (false);
	}

	/// <summary>
	/// Buy, selected and choose elements are exclusive; each Show method turns on exactly one.
	/// </summary>
	void ShowSelectedCar () { //выбранная машина видна
		buyCarButton.SetActive (false);
		selectedCar.SetActive (true);
		changeCarButton.SetActive (false);
	}

	void ShowChangeCarButton () { //не выбранная машина но активная видна
		buyCarButton.SetActive (false);
		selectedCar.SetActive (false);
		changeCarButton.SetActive (true);
	}

	/// <summary>
	/// With no listeners this does nothing.
	/// </summary>
	public static void SendChangeCarEvent (int _carId) { //отправить событие выбор машины
		if (changeCarEvent != null) {
			changeCarEvent (_carId);
		}
	}

	public static void SendChoseLockCarEvent () { //отправить событие при выборе закрытой машины
		if (choseLockCarEvent != null) {
			choseLockCarEvent ();
		}
	}
}
