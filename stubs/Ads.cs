// A plain stand-in for the ad networks (Unity Ads, Vungle, AppLovin, Google Mobile Ads) and for Google
// Analytics, with no network. No ad arrives by itself: each network's ready state is false at start,
// and only the host or a test's own call sets it (the stand-in's own members below). Showing a ready
// ad plays nothing, takes it away and reports it watched to the end; with no ad ready it does nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		/// <summary>The placements that have an ad ready.</summary>
		public static readonly HashSet<string> readyPlacements = new HashSet<string>();

		public static bool IsReady(string placementId){
			return readyPlacements.Contains(placementId);
		}
		public static void Show(string placementId, ShowOptions options = null){
			if(readyPlacements.Remove(placementId)){
				options?.resultCallback?.Invoke(ShowResult.Finished);
			}
		}
	}
}

namespace GoogleMobileAds.Api {
	public class RewardBasedVideoAd {
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
		/// <summary>Whether an ad is ready.</summary>
		public bool loaded;
		public event EventHandler OnAdRewarded;

		public bool IsLoaded(){
			return loaded;
		}
		public void Show(){
			if(loaded){
				loaded = false;
				OnAdRewarded?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}

public static class Vungle {
	/// <summary>Whether an ad is ready.</summary>
	public static bool adReady;
	public static event Action onAdFinishedEvent;

	public static bool isAdvertAvailable(){
		return adReady;
	}
	public static void playAd(){
		if(adReady){
			adReady = false;
			onAdFinishedEvent?.Invoke();
		}
	}
}

public static class AppLovin {
	/// <summary>Whether a rewarded ad is ready.</summary>
	public static bool incentReady;

	public static bool IsIncentInterstitialReady(){
		return incentReady;
	}
	public static void ShowRewardedInterstitial(){
		incentReady = false;
	}
}

public class GoogleAnalyticsV4 : MonoBehaviour {
	public void StartSession(){
		Console.WriteLine("analytics: session started");
	}
	public void LogScreen(string title){
		Console.WriteLine("analytics: screen " + title);
	}
}
