/*
 * Waits for AllSceneManager to finish initializing, either by subscribing to allInitEvent or by
 * calling Init directly, and loadingTime seconds later loads the Menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartSceneManager : MonoBehaviour {
	float loadingTime = 3;

	private void OnEnable () {
	}

	private void OnDisable () {
		AllSceneManager.allInitEvent -= Init;
	}

	void Start () {
		if (!AllSceneManager.isInit) {
			AllSceneManager.allInitEvent += Init;
		} else {
			Init ();
		}
	}

	private void Init () {
		StartCoroutine (IE_LoadingDelay ());
	}

	IEnumerator IE_LoadingDelay () {
		yield return new WaitForSeconds (loadingTime);
		SceneManager.LoadScene ("Menu");
	}


}
