// Stand-in for the game's ad manager (AdMob, Chartboost, the more-apps page). Ad services are not rebuilt:
// each call logs what would be shown. No network.
using UnityEngine;

public class AdsTest
{
	public static readonly AdsTest Instance = new AdsTest();

	public void InitializAds() { Debug.Log("Ads initialized"); }
	public void _ShowAdmobIntertitial() { Debug.Log("AdMob interstitial shown"); }
	public void _ShowChartboostIntertitial() { Debug.Log("Chartboost interstitial shown"); }
	public void MoreApps() { Debug.Log("More apps shown"); }
}
