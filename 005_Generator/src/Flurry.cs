/*
 * Static wrappers that report game events to Flurry Analytics on Android. Each one writes a line
 * through DebugHelper.FlurryLog and then logs an event via FlurryAndroid. Event names are built
 * from a fixed prefix plus the given type and id joined by underscores, and any extra values are
 * sent as string parameters.
 */
using UnityEngine;
using System.Collections.Generic;

public class Flurry : MonoBehaviour {

	public static void Initialize()
	{
		// Start a Flurry session for this device using our API key.
		DebugHelper.FlurryLog("Initialize");
		FlurryAndroid.onStartSession( "YOUR_FLURRY_API_KEY", false, false, false);
	}
	
	public static void Pass(string id, string type, string score)
	{
		// For type "RACE" and id "4" the event is PASS_RACE_4, carrying the score as SCORE.
		DebugHelper.FlurryLog("Pass - PASS_" + type + "_" + id);
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("SCORE", score);
		FlurryAndroid.logEvent("PASS_" + type + "_" + id, parameters, false);
	}
	
	public static void Fail(string id, string position, string type, string score)
	{
		DebugHelper.FlurryLog("Fail - FAIL_" + type + "_" + id);
		// Works like Pass, but the name starts with FAIL_ and the event also carries the finishing
		// position.
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("POSITION", position);
		parameters.Add("SCORE", score);
		FlurryAndroid.logEvent("FAIL_" + type + "_" + id, parameters, false);
	}
	
	public static void CashEarnt(string type, string id, int amount)
	{
		DebugHelper.FlurryLog("Cash Earnt");
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		// The amount is sent as its decimal string; this method takes type before id, and the name
		// is CASH_EARNT_type_id.
		parameters.Add("AMOUNT", amount.ToString());
		FlurryAndroid.logEvent("CASH_EARNT_" + type + "_" + id, parameters, false);
	}
	
	public static void Purchase(string id, string type)
	{
		DebugHelper.FlurryLog("Purchase");
		// This event and the ones below send no parameters.
		FlurryAndroid.logEvent("PURCHASE_" + type + "_" + id, false);
	}	
	
	public static void IAP(string id)
	{
		DebugHelper.FlurryLog("IAP");
		FlurryAndroid.logEvent("IAP_" + id, false);
	}
	
	public static void IAPFirst()
	{
		DebugHelper.FlurryLog("IAP First");
		FlurryAndroid.logEvent("IAP_FIRST", false);
	}	
	
	public static void RateApp()
	{
		DebugHelper.FlurryLog("RateApp");
		FlurryAndroid.logEvent("RATE_APP", false);
	}		
	
	public static void LAUNCH_FROM_PUSH(int flurryKey, int cash, int car)
	{
		DebugHelper.FlurryLog("LAUNCH_FROM_PUSH_" + flurryKey + "_" + cash + "_" + car);
		// All three numbers go into the event name itself; for example, 3, 500 and 12 give
		// LAUNCH_FROM_PUSH_3_500_12.
		FlurryAndroid.logEvent("LAUNCH_FROM_PUSH_" + flurryKey + "_" + cash + "_" + car, false);
	}
	
	public static void EARN_ACHIEVEMENT(int AchievementID)
	{
		DebugHelper.FlurryLog("EARN_ACHIEVEMENT_" + AchievementID);
		FlurryAndroid.logEvent("EARN_ACHIEVEMENT_" + AchievementID, false);
	}	
	
	public static void UPLOAD_PHOTO(bool isFacebook )
	{
		// A false value reports TWITTER; there is no separator, so the name is UPLOAD_PHOTOTWITTER
		// or UPLOAD_PHOTOFACEBOOK.
		string uploadString = "TWITTER";
		if (isFacebook)
			uploadString = "FACEBOOK";
		
		DebugHelper.FlurryLog("UPLOAD_PHOTO" + uploadString);
		FlurryAndroid.logEvent("UPLOAD_PHOTO" + uploadString , false );
	}
	
	public static void CRACKED_APP()
	{
		DebugHelper.FlurryLog("CRACKED_APP");
		FlurryAndroid.logEvent("CRACKED_APP", false);
	}	
	
	public static void ACCESS_LEADERBOARDS()
	{
		DebugHelper.FlurryLog("ACCESS_LEADERBOARDS");
		FlurryAndroid.logEvent("ACCESS_LEADERBOARDS", false);
	}
}
