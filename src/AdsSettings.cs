/*
 * Holds static, publicly writable settings that other code reads by name. They cover an analytics
 * build number, a config file name, a target platform string, and app, signature and zone
 * identifiers for several ad networks, plus an AdColony version string.
 */
using UnityEngine;

public class AdsSettings {


	public static string analitycsBuildNumber = "1.1";

	public static string configFile = "";

	public static string platform = "Android"; // Android IOS

	public static string interstitialAdmob = "YOUR_ADMOB_INTERSTITIAL_ID";
	public static string unityAdsId = "YOUR_UNITY_ADS_ID";
	public static string chartboostAppId = "YOUR_CHARTBOOST_APP_ID";
	public static string chartboostAppSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";
	public static string revmobAppId = "YOUR_REVMOB_APP_ID";
	public static string vungleAppId = "YOUR_VUNGLE_APP_ID";
	
	public static string adColonyAppVersion = "1.0";
	public static string adColonyAppId = "YOUR_ADCOLONY_APP_ID";
	public static string adColonyInterstitialZoneString = "YOUR_ADCOLONY_INTERSTITIAL_ZONE";
	public static string adColonyRewardedZoneString = "YOUR_ADCOLONY_REWARDED_ZONE";


}
