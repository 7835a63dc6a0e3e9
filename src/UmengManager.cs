/*
 * Keeps itself across scene loads and reports app pause, resume and quit to Umeng analytics.
 */
using UnityEngine;

public class UmengManager : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad (transform.gameObject);
	}

	void OnApplicationPause(bool isPause)
	{
		if (isPause) {
			Umeng.Analytics.onPause ();
		} else {
			Umeng.Analytics.onResume ();
		}
	}

	void OnApplicationQuit()
	{ 
		Umeng.Analytics.onKillProcess ();
	}

}
