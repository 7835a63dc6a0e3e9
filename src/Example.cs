/*
 * Starts Umeng analytics with an app key and channel, then enables logging.
 */
using UnityEngine;

public class Example : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Umeng.Analytics.StartWithAppKeyAndChannelId ("YOUR_UMENG_APP_KEY", "App Store");

		Umeng.Analytics.SetLogEnabled (true);
	}

}
