using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the interstitial and the rewarded videos. Sits on the MainCamera object.
/// </summary>
public class AdsController : MonoBehaviour {
	// Its click runs GameMenusController.AfterRewardedVideoHandller.
	public GameObject NextLevelButtonForRewarded;

	void Start () {
		Vungle.onAdFinishedEvent += ShowNextLevelButtonForRewarded;
	}
	public void loadAd(Enums.AdLocation location){
		if(Advertisement.IsReady("video")){
			Advertisement.Show("video");
		}
	}
	public void ShowVungleVideoAd(){
		Vungle.playAd();
	}
	public void ShowUnityRewardedAd(){
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show("rewardedVideo", options);
	}
	void HandleShowResult(ShowResult result){
		if(result == ShowResult.Finished){
			ShowNextLevelButtonForRewarded();
		}
	}
	public void ShowNextLevelButtonForRewarded(){
		NextLevelButtonForRewarded.SetActive(true);
	}
}
