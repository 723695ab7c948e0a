// Stand-in for the ad networks and store links the game calls (AdMob, the ad network, rating and more apps):
// each call writes one line to the log; nothing is shown or opened.
using UnityEngine;

public static class AdsTest
{
	public static string UnityAdsId = "0";
	public static void InitializeAds() => Debug.Log("AdsTest: ads initialized");
	public static void LoadAdnetwork() => Debug.Log("AdsTest: ad network loaded");
	public static void LoadAdmobIntertitial() => Debug.Log("AdsTest: AdMob interstitial loaded");
	public static void RateUs() => Debug.Log("AdsTest: rate us");
	public static void MoreApps() => Debug.Log("AdsTest: more apps");
}
