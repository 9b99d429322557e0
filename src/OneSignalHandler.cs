/*
 * Starts OneSignal push notifications with the inspector key and project ID and turns on in-app
 * alerts. The registered callback is empty, so received notifications run no game logic.
 */
using System.Collections.Generic;
using UnityEngine;

public class OneSignalHandler : MonoBehaviour
{
	public string oneSignalKey;
	public string googleProjectID;
    private static string extraMessage;

    // Use this for initialization
    void Start()
    {
        extraMessage = null;

        OneSignal.Init(oneSignalKey, googleProjectID, HandleNotification);

        OneSignal.EnableInAppAlertNotification(true);
    }

    private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {

    }
}
