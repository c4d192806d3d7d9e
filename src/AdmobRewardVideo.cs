using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The AdMob rewarded video. Sits on the MainCamera object, beside AdsController.
/// </summary>
public class AdmobRewardVideo : MonoBehaviour {
	public RewardBasedVideoAd rewardBasedVideo;

	void Awake () {
		// Set in Awake, so it is there before any Start reads it.
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
	}
	public void ShowRewardBasedVideo(){
		rewardBasedVideo.Show();
	}
	void HandleRewardBasedVideoRewarded(object sender, EventArgs args){
		GetComponent<AdsController>().ShowNextLevelButtonForRewarded();
	}
}
