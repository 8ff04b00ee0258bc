/*
 * Shows the race result when PlayerTableDisplay raises showResultEvent. SaveResult fades the music
 * out, reads the player's drift points, unlocks money achievements from the balance held before
 * the reward, credits the points as money, opens the panel, saves a new record and unlocks a place
 * achievement. IE_Animation then tweens the score text down to zero and the money text from the
 * old balance to the new one. ToMenu and Again restart the music, load a scene and raise their
 * static events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndGamePanel : PanelBase {
	public delegate void Action ();
	public static Action toMenuFromEndGameEvent;
	public static Action againFromEndGameEvent;
	public Text raceOverText; //заголвко 
	public Text finishedText; //конец
	public Text driftScoreText; //количество очков
	public Text timeText; //время
	public Text driftScoreValueText; //синхранение количества очков
	public Text timeValueText; //сохранение времени
	public Text moneyValueText; //сохранение денег

	private int tmpMoney; //для анимации
	float animTime = 1;

	public override void OnEnable () {
		base.OnEnable ();
		raceOverText.text = Words.GetWords ("raceOver");
		finishedText.text = string.Empty;
		driftScoreText.text = Words.GetWords ("driftScore");
		timeText.text = Words.GetWords ("time");
		// The result handler is attached only while the panel is enabled, so the panel must be
		// active to receive showResultEvent.
		PlayerTableDisplay.showResultEvent += SaveResult; //сохранение результата
	}

	public override void OnDisable () {
		base.OnDisable ();
		PlayerTableDisplay.showResultEvent -= SaveResult;
	}

	[ContextMenu ("OpenPanel")]
	public override void OpenPanel () {
		base.OpenPanel ();
		Cursor.visible = true; //показать курсор
	}

	public void ToMenu () {
		SingletonGameObject<AllSceneManager>.s_Instance._AudioManager.StartGamePlayMusic (1);
		// The menu event fires before the scene load is requested; Again requests the load first
		// and raises its event afterwards.
		SendToMenuFromEndGameEvent ();
		LoadingSceneManager.LoadCurrentScene (SceneEnum.menu);
	}

	public void Again () {
		SingletonGameObject<AllSceneManager>.s_Instance._AudioManager.StartGamePlayMusic (1);
		LoadingSceneManager.LoadCurrentScene (LoadingSceneManager.lastOpenScene);
		SendAgainFromEndGameEvent ();
	}

	IEnumerator PlayEndGameSound () {
		float timeFading = 1f;
		// Music fades over one second, and only after that wait are the engine sound turned off
		// and the finish sound played.
		SingletonGameObject<AllSceneManager>.s_Instance._AudioManager.EndGamePlayMusic (timeFading);
		yield return new WaitForSeconds (timeFading);
		SingletonGameObject<AllSceneManager>.s_Instance._AudioManager.DisableEngineSound (timeFading);
		SingletonGameObject<AllSceneManager>.s_Instance._AudioManager._SoundsManager.PlayFinish ();
	}

	void SaveResult () {
		StartCoroutine (PlayEndGameSound ());

		int finalScore = SingletonGameObject<GameManager>.s_Instance.playerCar.angleCalculate.mainPoints; //finalScore = количество очков
		//обьявление значений по умолчанию
		finishedText.text = string.Empty;
		moneyValueText.text = MoneyManager.Money.ToString ();
		// tmpMoney keeps the balance from before this race's points and is the start value of the
		// money tween.
		tmpMoney = MoneyManager.Money;


		// Thresholds are tested before the reward is added: a balance of 4000 with 2000 new points
		// becomes 6000, but no money achievement unlocks until a later race.
		if (tmpMoney >= AchievmentsController.firstMoneyValue) {
			AchievmentsController.UnlockAchievments (12);
		}
		if (tmpMoney >= AchievmentsController.secondMoneyValue) {
			AchievmentsController.UnlockAchievments (13);
		}
		if (tmpMoney >= AchievmentsController.thirdMoneyValue) {
			AchievmentsController.UnlockAchievments (14);
		}


		// Points are credited to the balance one to one as money.
		MoneyManager.Money += finalScore; //прибавка очков и денег на баланс
		driftScoreValueText.text = finalScore.ToString ();
		timeValueText.text = Timer.timeValue;

		OpenPanel ();

		StartCoroutine (IE_Animation ());


		// The comparison includes equality, so a score matching the record is also saved.
		if (RacemainCharacteristics.GetRecord () <= finalScore) { //если очков больше рекорда
			print ("new record"); //зачисление нового рекорда в список
			RacemainCharacteristics.SaveResult (finalScore);
		}


		if (SingletonGameObject<PlayerTableDisplay>.s_Instance.GetPlayerPlace () == 1) { //если игрок занял первое место
			AchievmentsController.UnlockAchievments (6);
		} else {
			AchievmentsController.UnlockAchievments (7);
		}
	}

	IEnumerator IE_Animation () {
		// Waits DelayCount plus fadeManager.transitionTime plus one more second before the tweens
		// start.
		yield return new WaitForSeconds (DelayCount + fadeManager.transitionTime + 1f);
		// The score counts down from PlayerTableDisplay.playerPoints to 0 over animTime seconds;
		// AnimScore truncates each float step to an int.
		LeanTween.value (gameObject, AnimScore, PlayerTableDisplay.playerPoints, 0.0f, animTime).setEase (LeanTweenType.easeOutSine);
		LeanTween.value (gameObject, AnimMoney, tmpMoney, MoneyManager.Money, animTime).setEase (LeanTweenType.easeInOutSine);
	}

	void AnimScore (float _val) {
		driftScoreValueText.text = ((int)_val).ToString ();
	}

	void AnimMoney (float _val) {
		moneyValueText.text = ((int)_val).ToString ();
	}


	public static void SendToMenuFromEndGameEvent () {
		if (toMenuFromEndGameEvent != null) {
			toMenuFromEndGameEvent ();
		}
	}

	public static void SendAgainFromEndGameEvent () {
		if (againFromEndGameEvent != null) {
			againFromEndGameEvent ();
		}
	}
}
