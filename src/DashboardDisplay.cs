using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DashboardDisplay : SingletonGameObject<DashboardDisplay> {

	public Text metricText; // название единиц измерения
	public Text timeText; // вывод секундомера
	public Text startText; // вывод цифр прогресса старта
	public SettingsPanel m_SettingsPanel; //страница настроек
	public EndGamePanel m_EndGamePanel; //страница результата
	public Image rpmImage; //картинка об оборотах двигателя
	public Image nitroImage; //картинка о азоте
	private bool isInit; //инициализировался ли дешборд
	private float nitroValue; //значение азота (считывается в процентах, но показывается в вещественном выражении)
	public Text nitroText;
	/// <summary>
	/// Fill shown when nitro is full; it is also what shows while no player vehicle exists.
	/// </summary>
	private float maxNitro = 0.375f; //емкость азота - 100%
	/// <summary>
	/// Fill shown at zero nitro.
	/// </summary>
	private float minNitro = 0.1f; //нижняя граница дешберда (без нет отсчета процентов)

	private void OnEnable () {
		SettingsPanel.changeMetricEvent += ChangeMetric;
	}

	private void OnDisable () {
		SettingsPanel.changeMetricEvent -= ChangeMetric;
	}

	void Start () {
		Init ();
		ChangeMetric ();
	}

	private void Update () {
		if (!isInit)
			return;

		nitroImage.fillAmount = maxNitro;
		ChangeRPM ();
	}

	private void Init () {
		timeText.text = Words.GetWords ("time");
		isInit = true;
	}
		
	private void ChangeMetric () { //выбор метрической системы и подготовка литерала
		// A value of 1 means km/h, and anything else is shown as mph.
		if (PlayerPrefs.GetInt ("metricalSystem") == 1) {
			metricText.text = Words.GetWords ("kmh");
		} else {
			metricText.text = Words.GetWords ("mh");
		}
	}

	public void StartTextAnimation (int count) { //запуск стартового таймера
		StartCoroutine (IE_StartTextAnimation (count));
	}

	/// <summary>
	/// Waits 1 s, counts down from count to 1 once per second, shows start for 1 s, then clears.
	/// For count 3 the text clears after 5 s; a count of 0 or less goes straight to start.
	/// </summary>
	IEnumerator IE_StartTextAnimation (int count) { //устройства стартового таймера
		yield return new WaitForSeconds (1f);
		int currentTime = count;
		while (currentTime > 0) {
			startText.text = currentTime.ToString ();
			currentTime--;
			yield return new WaitForSeconds (1f);
		}
		startText.text = Words.GetWords ("start");
		yield return new WaitForSeconds (1f);
		startText.text = string.Empty;
	}


	private void ChangeRPM () { //рассчет оборотов двигателя
		if (RCC_SceneManager.Instance.activePlayerVehicle != null) {
			// Divides by 9000 in total, so 4500 rpm fills half the bar.
			rpmImage.fillAmount = RCC_SceneManager.Instance.activePlayerVehicle.engineRPM / 50f / 180f;
			// Maps NoS 0 to 100 onto 0.1 to 0.375; NoS 50 gives 0.2375.
			nitroValue = RCC_SceneManager.Instance.activePlayerVehicle.NoS * (maxNitro - minNitro) / 100 + minNitro;
			nitroImage.fillAmount = nitroValue;
		}
	}
}
