/*
 * Runs first-launch setup only once, guarded by the firstLaunch PlayerPrefs flag: sets starting
 * money, unlocks colors 0 to 2, selects the metric system, sets half volumes, and copies each
 * car's start colors and lock state into keys suffixed with the car index.
 */
using UnityEngine;

//в этом классе будут сохранятся всех значения первого запуска игры
public class StartInit : MonoBehaviour {

	public static int colorPrice = 500; //цена покупки цвета
	public static int startMoney = 500; //начально вознаграждение

	public void Init() {

		if (PlayerPrefs.GetInt ("firstLaunch") != 1) {
			PlayerPrefs.SetInt ("money", startMoney); //начальные деньги
			PlayerPrefs.SetInt ("firstLaunch", 1);
			PlayerPrefs.SetInt ("colorUnlock0", 1);
			PlayerPrefs.SetInt ("colorUnlock1", 1);
			PlayerPrefs.SetInt ("colorUnlock2", 1);
			PlayerPrefs.SetInt ("metricalSystem", 1);


			// The car list must already be filled when Init runs; cars added after the first
			// launch get no keys, because the flag is already set.
			for (int i = 0; i < SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList.Count; i++) {
				//задаём начальные цвета машины
				PlayerPrefs.SetInt ("carMainColor" + i, SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList [i].mainStartColor);
				PlayerPrefs.SetInt ("carWheelsColor" + i, SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList [i].WheelWheelColor);
				PlayerPrefs.SetInt ("carSecondaryColor" + i, SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList [i].secondaryStartColor);


				if (SingletonGameObject<AllSceneManager>.s_Instance._CarDataManager.m_CarInformationList [i].isLock) {
					PlayerPrefs.SetInt ("carIsLock" + i, 1);
				} else {
					PlayerPrefs.SetInt ("carIsLock" + i, 0);
				}

			}
			PlayerPrefs.SetFloat ("musicVolume", 0.5f);
			PlayerPrefs.SetFloat ("soundVolume", 0.5f);

		}

	}
}
