// Stand-in for the push-notification SDK (OneSignal), written for this project from what its
// scripts call: it keeps the app id, the handler and the in-app alert flag, and says it
// registered. No network.
using System.Collections.Generic;
using UnityEngine;

public static class OneSignal {

	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	public static string appId;
	public static NotificationReceived notificationDelegate;
	public static bool inAppAlerts;

	public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate) {
		OneSignal.appId = appId;
		notificationDelegate = inNotificationDelegate;
		Debug.Log("OneSignal: registered " + appId);
	}

	public static void EnableInAppAlertNotification(bool enable) {
		inAppAlerts = enable;
	}
}
