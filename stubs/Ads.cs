// Stand-ins for the ad SDKs (Unity Ads, Chartboost, Heyzap, AdMob's demo script): they print each call.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions { public Action<ShowResult> resultCallback; }

	public static class Advertisement {
		public static bool isInitialized;
		public static void Initialize (string gameId, bool testMode)
		{
			isInitialized = true;
			Console.WriteLine ("Unity Ads Initialize " + gameId);
		}
		public static bool IsReady (string placementId) => isInitialized;
		public static void Show (string placementId, ShowOptions options)
		{
			Console.WriteLine ("Unity Ads Show " + placementId);
			// Reports Finished at once on every call, whereas Unity Ads calls back after the ad
			// closes and can also report Skipped or Failed.
			options.resultCallback (ShowResult.Finished);
		}
	}
}

namespace ChartboostSDK {
	public enum CBLocation { HomeScreen }
	public static class Chartboost {
		public static void cacheInterstitial (CBLocation location) => Console.WriteLine ("Chartboost cacheInterstitial " + location);
		public static void showInterstitial (CBLocation location) => Console.WriteLine ("Chartboost showInterstitial " + location);
	}
}

namespace Heyzap {
	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;
		public static void Start (string publisherId, int flags) => Console.WriteLine ("Heyzap Start " + publisherId);
	}
}

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public void RequestBanner () => Console.WriteLine ("AdMob RequestBanner");
	public void RequestInterstitial () => Console.WriteLine ("AdMob RequestInterstitial");
	public void ShowInterstitial () => Console.WriteLine ("AdMob ShowInterstitial");
}
