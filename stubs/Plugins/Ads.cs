// Stand-ins for the ad and social services (Unity Ads, Heyzap, Facebook, Google Mobile Ads). They
// only log and never reach a network: no ad is ever ready or loaded here.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions { public Action<ShowResult> resultCallback; }

	public static class Advertisement
	{
		public static bool IsReady() => false;
		public static bool IsReady(string placementId) => false;
		public static void Show() => Debug.Log("Advertisement.Show");
		public static void Show(string placementId, ShowOptions options) => Debug.Log("Advertisement.Show " + placementId);
	}
}

namespace Heyzap
{
	public static class HeyzapAds { public static void Start(string publisherId, int options) => Debug.Log("HeyzapAds.Start"); }
	public static class HZInterstitialAd { public static void Show() => Debug.Log("HZInterstitialAd.Show"); }
}

namespace Facebook.Unity
{
	public static class FB { }
}

public class GoogleMobileAdsScript : MonoBehaviour
{
	public static GoogleMobileAdsScript Instance;

	void Awake() { Instance = this; }

	public void RequestInterstitial() => Debug.Log("GoogleMobileAds.RequestInterstitial");
	public void ShowInterstitial() => Debug.Log("GoogleMobileAds.ShowInterstitial: not loaded");
	public void RequestRewardBasedVideo() => Debug.Log("GoogleMobileAds.RequestRewardBasedVideo");
	public void ShowRewardBasedVideo() => Debug.Log("GoogleMobileAds.ShowRewardBasedVideo: not loaded");
}
