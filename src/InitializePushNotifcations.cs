using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Starts push notifications. A notification opened with a "scene" entry in its data makes the
/// launch go to that scene (VersionCheck.loadGame reads the two statics).
/// </summary>
public class InitializePushNotifcations : MonoBehaviour {

	public static bool gotoOtherScene;
	public static string otherSceneName;

	void Start () {
		OneSignal.StartInit ("YOUR_ONESIGNAL_APP_ID").HandleNotificationOpened (HandleNotificationOpened).EndInit ();
	}

	private static void HandleNotificationOpened (OSNotificationOpenedResult result) {
		Dictionary<string, object> data = result.notification.payload.additionalData;
		if (data != null && data.ContainsKey ("scene")) {
			otherSceneName = data ["scene"].ToString ();
			gotoOtherScene = true;
		}
	}
}
