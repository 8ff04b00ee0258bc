/*
 * Starts the game's data and audio managers one frame apart from a coroutine launched in Awake,
 * then raises allInitEvent and sets isInit. The object is kept across scene loads.
 */
using System;
using System.Collections;
using UnityEngine;

public class AllSceneManager : SingletonGameObject<AllSceneManager> {
    public delegate void Action();
		public static Action allInitEvent = null;

		public CarDataManager _CarDataManager;
		public LocationDataManager _LocationDataManager;
		public StartInit _StartInit;
		public AudioManager _AudioManager;
	
	public static bool isInit = false;

	public override void Awake(){
		base.Awake ();
		DontDestroyOnLoad (gameObject);
		StartCoroutine (IE_Loading ());
	}

	/// <summary>
	/// Each yield return null moves the next Init to the following frame. The car, location, start
	/// and audio managers therefore start on four successive frames, in that order.
	/// </summary>
	IEnumerator IE_Loading(){
		_CarDataManager.Init ();
		yield return null;
		_LocationDataManager.Init ();
		yield return null;
		_StartInit.Init ();
		yield return null;
		_AudioManager.Init ();
		yield return null;
		SendAllInitEvent ();
		isInit = true;
	}

    public static void SendAllInitEvent() {
        if (allInitEvent != null) allInitEvent();
    }
}
