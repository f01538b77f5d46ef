// Stand-in for the ad service: no ads are fetched or shown; each call prints one line.
using UnityEngine;

public enum MoPubAdPosition { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

public static class MoPubAds
{
	public static string _bannerAdUnitId = "banner";
	public static string _interstitialOnGpEndId = "interstitialOnGpEnd";
	public static string _interstitialOnExit = "interstitialOnExit";

	public static void initBanner(string id, MoPubAdPosition position) { Debug.Log("ad: init " + id + " at " + position); }
	public static void loadAd(string id) { Debug.Log("ad: load " + id); }
	public static void showAd(string id) { Debug.Log("ad: show " + id); }
	public static void hideBanner() { Debug.Log("ad: hide banner"); }
	public static void showBanner() { Debug.Log("ad: show banner"); }
}
