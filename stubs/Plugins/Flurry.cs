// Stand-in for Prime31's Flurry analytics plugin for Android (a service): no events leave the machine. Each event
// sent is kept in FlurryAndroid.events (name and parameters, null when none were given) and logged with Debug.Log.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
	public static List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();

	public static void onStartSession(string apiKey, bool initializeInAppBilling, bool enableAds, bool enableTestAds)
	{
		Debug.Log("Flurry session started: " + apiKey);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, parameters));
		Debug.Log("Flurry event: " + eventName);
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		logEvent(eventName, null, isTimed);
	}
}
