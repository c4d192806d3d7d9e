/*
 * Drives the in-game overlay panels and the HUD for one level. Start registers this controller and
 * MainGUI with the GameManager singleton, then shows the get-ready and loading panels. The
 * controller then swaps panels for pause, timeout, game over, level finish, store and rating.
 * Panels that stop play set Time.timeScale to 0, mute music through the shared music manager and
 * set GUIActive; ResumeGame undoes all three. Score, coin and time are shown as image fill
 * amounts. Rewarded-video requests pick an ad provider from static flags and fall back to
 * whichever provider is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
/// <summary>
/// Most public fields are assigned in the Inspector, and Start and the panel methods dereference
/// them directly.
/// </summary>
public class GameMenusController : MonoBehaviour {
	[Header("GUI OBjects")]
	[Space(10)]
	public GameObject GUIS;


	public GameObject MainGUI;
	public GameObject ControlsGUI;
	public GameObject LoadingGUI;
	public GameObject PauseGUI;
	public GameObject GetReadyGUI;
	public GameObject TimeoutGUI;
	public GameObject StoreGUI;
	public GameObject RateGUI;
	public GameObject LevelFinishGUI;
	public GameObject[] LevelFinishStars;
	public Sprite StarEnabledSprite;
	public GameObject HurryUpGUI;

	GameObject WatchVideoBtn;
	GameObject NextLevelButtonForRewarded;
	[Header("TEXT OBjects")]
	[Space(10)]
	public GameObject PauseText;
	public GameObject TimeoutText;
	public GameObject LevelCompleteText;
	public GameObject ScoreLevelFinishText;
	public GameObject HighscoreText;
	public GameObject ScoreText;
	public GameObject TimeText;

	public GameObject TimeFrontImg;
	public GameObject ScoreFrontImg;

	public GameObject coinsFrontImg;
	public GameObject CoinsText;
	public GameObject HurryUpText;

	[Header("Other OBjects")]
	[Space(10)]
	public GameObject levelCompleteRestartButton;
	public GameObject levelCompleteNextLevelButton;
	public GameObject levelCompleteMenuButton;

	/// <summary>
	/// True while a play-stopping panel is open; OnApplicationPause reads it so leaving the app
	/// does not pause over an open panel, and only ResumeGame clears it.
	/// </summary>
	bool GUIActive;
	/// <summary>
	/// Cached in Start; they stay null until Start has run.
	/// </summary>
	Text CoinsTextText,TimeTextText,ScoreTextText;

	/// <summary>
	/// Looked up again on the object tagged MainCamera on every rewarded-video request rather than
	/// cached once.
	/// </summary>
	AdmobRewardVideo AdmobRewardVideo_Cs;
	AdsController AdsController_Cs;

	/// <summary>
	/// Activates the root GUI object in Awake, so it is already on before Start runs in this and
	/// other scripts.
	/// </summary>
	void Awake() {
		ShowGUIS();
	}

	void Start () {
        googleAnalytics.StartSession();
        googleAnalytics.LogScreen("Play Game Screen");
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		GameManager.Instance.gameMenusController = this;
		// Time.timeScale is global and survives scene loads, so a scene entered from a paused or
		// finished level would otherwise start frozen.
		Time.timeScale = 1;
		// MainGUI stays hidden behind the get-ready panel until StartGame calls ShowControlsGUI.
		MainGUI.SetActive(false);
		GetReadyGUI.SetActive(true);
		GameManager.Instance.GameGUICanvas = MainGUI;
		LoadingGUI.SetActive(true);
		StoreGUI.SetActive(false);
		HurryUpGUI.SetActive(false);
		RateGUI.SetActive(false);
		CoinsTextText = CoinsText.GetComponent<Text>();
		ScoreTextText = ScoreText.GetComponent<Text>();
		TimeTextText = TimeText.GetComponent<Text>();
		GameManager.Instance.gameCoinsObject = CoinsTextText.gameObject;
		InitTexts();
	}
    public GoogleAnalyticsV4 googleAnalytics;
	public void HideMainGUI(){
		MainGUI.SetActive(false);
	}
	/// <summary>
	/// The highscore label starts hidden and is only made visible by ShowLevelFinishHighScoreText.
	/// </summary>
	void InitTexts(){
		PauseText.GetComponent<Text>().text = StaticStrings.pauseText ;  
		TimeoutText.GetComponent<Text>().text = StaticStrings.timeoutText;  
		LevelCompleteText.GetComponent<Text>().text = StaticStrings.levelCompleteText ;  
		ScoreLevelFinishText.GetComponent<Text>().text = StaticStrings.scoreLevelCompleteText;  
		HighscoreText.SetActive(false);
		HighscoreText.GetComponent<Text>().text = StaticStrings.highscoreText ;  
		HurryUpText.GetComponent<Text>().text = StaticStrings.hurryUpText;  
	}
	public void PauseGame(){
	    // Does nothing once the level is finished, so the pause panel cannot open on top of the
	    // level-finish flow.
	    if(!GameManager.Instance.playerController.isLevelFinished()){
			GameManager.Instance.MusicManager.MuteMusic(true);
			GUIActive = true;
			Time.timeScale = 0;
			MainGUI.SetActive(false);
			PauseGUI.SetActive(true);
        }
	}

	public void TimeoutShow(){
		GameManager.Instance.MusicManager.MuteMusic(true);
		GUIActive = true;
		Time.timeScale = 0;
		// The label is rewritten each time because GameOverShow reuses this same panel and label
		// with the game-over text.
		TimeoutText.GetComponent<Text>().text = StaticStrings.timeoutText ;  
		MainGUI.SetActive(false);
		TimeoutGUI.SetActive(true);
	}
	/// <summary>
	/// Reuses the timeout panel with game-over text and requests an ad for the GameOver location;
	/// unlike TimeoutShow it leaves timeScale and MainGUI as they are.
	/// </summary>
	public void GameOverShow(){
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AdsController>().loadAd(Enums.AdLocation.GameOver);
		GameManager.Instance.MusicManager.MuteMusic(true);
		GUIActive = true;
		TimeoutText.GetComponent<Text>().text =  StaticStrings.gameOverText ;  
		TimeoutGUI.SetActive(true);
		// The watch-video button is hidden by scaling it to zero. It is restored to scale 1 if the
		// first match in this order is found: flag id1 with a loaded Admob video, flag id2 with an
		// available Vungle ad, flag id3 with a ready Unity placement, then AppLovin regardless of
		// flags.
		if(StaticStrings.EnableSkipLevelNextTime){
			GameObject.FindGameObjectWithTag("WatchVideoButton").transform.localScale = new Vector3(0,0,0);
			if(StaticStrings.EnableGoogleRewardedVideo_id1 && GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AdmobRewardVideo>().rewardBasedVideo.IsLoaded()){
				GameObject.FindGameObjectWithTag("WatchVideoButton").transform.localScale = new Vector3(1,1,1);
			}else{
				if(StaticStrings.EnableVungleRewardedVideo_id2 && Vungle.isAdvertAvailable()){
					GameObject.FindGameObjectWithTag("WatchVideoButton").transform.localScale = new Vector3(1,1,1);
				}else{
					if(	StaticStrings.EnableUnityRewardedVideo_id3 && Advertisement.IsReady("rewardedVideo")){
						GameObject.FindGameObjectWithTag("WatchVideoButton").transform.localScale = new Vector3(1,1,1);
					}else{
				    	if(AppLovin.IsIncentInterstitialReady()){
				    		GameObject.FindGameObjectWithTag("WatchVideoButton").transform.localScale = new Vector3(1,1,1);
				    	}
				    }
				}
		    }
		}
	}
	/// <summary>
	/// Raises the saved max unlocked level to CurrentLevel+1 only if that is higher and within
	/// LevelsCount, then reloads at the saved max. Example: current 4, saved 4, LevelsCount 20
	/// saves 5 and loads level 5; if saved is already 7, it stays 7 and level 7 loads.
	/// </summary>
	public void AfterRewardedVideoHandller(){
						  LoadingGUI.SetActive(true);
                          if(GameManager.Instance.CurrentLevel+1 >  PlayerPrefs.GetInt(StaticStrings.PrefsMaxUnlockedLvl) && GameManager.Instance.CurrentLevel+1 <= StaticStrings.LevelsCount){
							PlayerPrefs.SetInt(StaticStrings.PrefsMaxUnlockedLvl, GameManager.Instance.CurrentLevel + 1);
							PlayerPrefs.Save();
						  }
						  // Cleared so the skip offer is not shown again until LevelFinishShow or
						  // RestartLevel sets it.
						  StaticStrings.EnableSkipLevelNextTime = false;
						  GameManager.Instance.CurrentLevel = PlayerPrefs.GetInt(StaticStrings.PrefsMaxUnlockedLvl);
						  SceneManager.LoadScene("GameScene");
		
	}
	/// <summary>
	/// Freezes play and opens the finish panel.
	/// </summary>
	public void LevelFinishShow(bool gameComplete = false){
		HurryUpGUI.SetActive(false);
		GameManager.Instance.MusicManager.MuteMusic(true);
		GUIActive = true;
		Time.timeScale = 0;
		LevelFinishGUI.SetActive(true);

		// On game completion the next-level button is hidden, and the restart and menu buttons
		// move to x -60 and x 60 with their y unchanged, so the two remaining buttons sit side by
		// side.
		if(gameComplete){
			StaticStrings.EnableSkipLevelNextTime = false;
            LevelCompleteText.GetComponent<Text>().text = StaticStrings.gameFinishedText;
            levelCompleteNextLevelButton.SetActive(false);
            levelCompleteRestartButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-60, levelCompleteRestartButton.GetComponent<RectTransform>().anchoredPosition.y);
            levelCompleteMenuButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(60, levelCompleteMenuButton.GetComponent<RectTransform>().anchoredPosition.y);
		}else{
		   	// Set here so the next game over offers the watch-video skip button.
		   	StaticStrings.EnableSkipLevelNextTime = true;
		}
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AdsController>().loadAd(Enums.AdLocation.GameOver);
	}

	public void ShowLevelFinishHighScoreText(){
		HighscoreText.SetActive(true);
	}
	public void UpdateLevelFinishHighScoreText(string text){
		HighscoreText.GetComponent<Text>().text = text;
	}
	/// <summary>
	/// Takes a 0-based index into LevelFinishStars; an index outside the array throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void UpdateLevelFinishStars(int star){
		LevelFinishStars[star].GetComponent<Image>().sprite = StarEnabledSprite;
	}

	public void UpdateLevelFinishScoreText(int score){
		ScoreLevelFinishText.GetComponent<Text>().text = StaticStrings.scoreLevelCompleteText +"\n" + score;
	}


	/// <summary>
	/// Restores the volume saved by MuteMusic and resumes time. It closes the pause, store and
	/// loading panels but leaves the timeout and level-finish panels as they are.
	/// </summary>
	public void ResumeGame(){
		GameManager.Instance.MusicManager.MuteMusic(false);
		GUIActive = false;
		Time.timeScale = 1;
		ShowControlsGUI();
		LoadingGUI.SetActive(false);
		PauseGUI.SetActive(false);
		StoreGUI.SetActive(false);
	}
	public void ShowStoreGUI(){
		GameManager.Instance.MusicManager.MuteMusic(true);
		MainGUI.SetActive(false);
		Time.timeScale = 0;
		GUIActive = true;
		StoreGUI.SetActive(true);
	}
	public void ShowControlsGUI(){
		MainGUI.SetActive(true);
		// The on-screen controls panel is only ever hidden here; when the flag is on, its
		// Inspector state is kept.
		if(!StaticStrings.EnableOnScreenControls){
			ControlsGUI.SetActive(false);
		}
	}
	/// <summary>
	/// Weapon values carry over into the reloaded scene unless ResetWeaponseAfterRestart is set.
	/// The skip flag is set so a game over after the restart offers the video.
	/// </summary>
	public void RestartLevel(){
			LoadingGUI.SetActive(true);
            if(StaticStrings.ResetWeaponseAfterRestart){
            	ResetWeaponsVal();
            }
           	StaticStrings.EnableSkipLevelNextTime = true;
			SceneManager.LoadScene("GameScene");
	}
	/// <summary>
	/// Loads the menu scene while keeping GameManager state; GoToMenu resets that state first.
	/// </summary>
	public void LoadNextLevel(){
			LoadingGUI.SetActive(true);
			SceneManager.LoadScene("MenuScene");
	}
	public void GoToMenu(){
		GameManager.Instance.Reset();
		LoadingGUI.SetActive(true);
		SceneManager.LoadScene("MenuScene");
	}
	public void HideGUIS(){
		GUIS.SetActive(false);
	}
	public void ShowGUIS(){
		GUIS.SetActive(true);
	}
	public void UpdateTimeText(int time){
		// The fill is remaining time over the level time; for example, 150 of 300 gives 0.5.
		TimeFrontImg.GetComponent<Image>().fillAmount = (float)time / StaticStrings.TimeForLevel;
	}
	/// <summary>
	/// With reset true the total is replaced, otherwise the amount is added. The bar is the total
	/// over 500 when the passed amount is below 500, otherwise over the passed amount, and is
	/// clamped to 0..1. Example: total 240 plus 10 gives 250/500 = 0.5.
	/// </summary>
	public void UpdateCoinsText(int coins,bool reset = false){
		if(reset){
			GameManager.Instance.coins = coins;
		}else{
			GameManager.Instance.coins += coins;
		}
		float currentVal;
		if(coins < 500){
			currentVal = (float)GameManager.Instance.coins / 500;
		}else{
			currentVal = (float)GameManager.Instance.coins / coins;
		}
		if(currentVal < 0){
			currentVal = 0;
		}
		if(currentVal > 1){
			currentVal = 1;
		}
		coinsFrontImg.GetComponent<Image>().fillAmount = currentVal;
	}
	public void UpdateScoreText(int score,bool reset = false){
		// The key is PrefsPoints followed by the level number, and it holds the best score saved
		// for this level, which is 0 if none is saved.
		int CurrentScoreAtLevel = PlayerPrefs.GetInt(StaticStrings.PrefsPoints + GameManager.Instance.CurrentLevel);
		if(reset){
			GameManager.Instance.score = score;
		}else{
			GameManager.Instance.score += score;
		}
		float currentVal;
		// The target is the saved best with a floor of 2000. Example: a saved 4000 and a current
		// 1000 give 0.25; with no saved score, 1000/2000 = 0.5.
		if(CurrentScoreAtLevel < 2000){
			currentVal = (float)GameManager.Instance.score / 2000;
		}else{
			currentVal = (float)GameManager.Instance.score / CurrentScoreAtLevel ;
		}
		if(currentVal < 0){
			currentVal = 0;
		}
		if(currentVal > 1){
			currentVal = 1;
		}
		ScoreFrontImg.GetComponent<Image>().fillAmount = currentVal;
	}
	public void ResetWeaponsVal(){
		GameManager.Instance.LeaserVal = StaticStrings.Leaser_DefaultVal;
		GameManager.Instance.BombVal = StaticStrings.Bombr_DefaultVal;
		GameManager.Instance.FlameVal = StaticStrings.Flame_DefaultVal;
	}
	/// <summary>
	/// Begins play after the get-ready phase. It resets weapons, unfreezes time, shows the HUD and
	/// starts the player timer.
	/// </summary>
	public void StartGame(){
		ResetWeaponsVal();
		Time.timeScale = 1;
		GameManager.Instance.gameMenusController.ShowControlsGUI();
		GameManager.Instance.playerController.startTimer();
	}
	public void EnableLevelFinishButtons(){
		// The buttons are found by child name under LevelFinishGUI, so renaming them in the scene
		// breaks this lookup.
		LevelFinishGUI.transform.Find("RestartButton").GetComponent<Button>().interactable = true;
		LevelFinishGUI.transform.Find("MenuButton").GetComponent<Button>().interactable = true;
		LevelFinishGUI.transform.Find("NextLevelButton").GetComponent<Button>().interactable = true;

		// The counter runs only until rating is done and while the dialog is enabled.
		if(PlayerPrefs.GetInt(StaticStrings.PrefsRateWasDone) == 0 && StaticStrings.EnableRateDialog){
			// The counter cycles through 0..ShowRateDialogEvery-1, and the dialog opens on the
			// last value before it wraps. With every = 3, stored values 0→1→2 pass, and at 2 the
			// dialog shows and the counter becomes 0, so it appears on every third finish.
			if(PlayerPrefs.GetInt(StaticStrings.PrefsRateDialog) == StaticStrings.ShowRateDialogEvery - 1){
				RateGUI.SetActive(true);
			}
			PlayerPrefs.SetInt(StaticStrings.PrefsRateDialog,(PlayerPrefs.GetInt(StaticStrings.PrefsRateDialog)+1) % StaticStrings.ShowRateDialogEvery);
		}
	}
	public void ShowHurryUpText(){
		HurryUpGUI.SetActive(true);
		// Invoke runs on scaled time, so while timeScale is 0 the 5-second hide waits.
		Invoke("HideHurryUp",5);
	}
	public void HideHurryUp(){
		HurryUpGUI.SetActive(false);
	}

	// GUI Pause if events
	void OnApplicationPause(bool pauseStatus) {
		// Pauses only when the app goes to the background during a started game with no blocking
		// panel open.
		if (pauseStatus && !GUIActive && GameManager.Instance.gameStarted) {
			PauseGame();
		}
	}

	//FUnction for Percentage Calculations
	public static float PercentageCalculatorGetPercentOf(float percentageNeeded , float OfVal){
		// Returns the given percent of a value; for example, 25 and 80 give 20.
		return (percentageNeeded/100)*OfVal;
	}
	public static float PercentageCalculatorFromTwoValues(float Val_A,float Val_B){
		// Returns A as a percentage of B; for example, 20 and 80 give 25.
		return (Val_A/Val_B)*100; 
	}
	public void Call_ShowNextLevelButtonForRewarded(){
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AdsController>().ShowNextLevelButtonForRewarded();
	}
	public void SHowRewardedVideoClicked(){
             AdmobRewardVideo_Cs = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AdmobRewardVideo>();
				  AdsController_Cs = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AdsController>();
				  
				  // In a combined mode each click flips the static provider flags, so consecutive
				  // clicks in the session alternate networks: id4 swaps Admob and Vungle, id5
				  // toggles Vungle alone, and id6 swaps Vungle and Unity.
				  if(StaticStrings.EnableVungleANdAdmobRewardedVideo_id4){
				  		if(StaticStrings.EnableGoogleRewardedVideo_id1){
				  			StaticStrings.EnableGoogleRewardedVideo_id1  =  false;
				  			StaticStrings.EnableVungleRewardedVideo_id2 =  true;
				  		}else{
				  			StaticStrings.EnableGoogleRewardedVideo_id1  =  true;
				  			StaticStrings.EnableVungleRewardedVideo_id2 =  false;
				  		}
				  	}else if(StaticStrings.EnableVungleANdApplovinRewardedVideo_id5){
				  		if(StaticStrings.EnableVungleRewardedVideo_id2){
				  			StaticStrings.EnableVungleRewardedVideo_id2 =  false;
				  		}else{
				  			StaticStrings.EnableVungleRewardedVideo_id2 =  true;
				  		}
				  	}else if(StaticStrings.EnableVungleANdUnityRewardedVideo_id6){
				  		if(StaticStrings.EnableVungleRewardedVideo_id2){
				  			StaticStrings.EnableVungleRewardedVideo_id2  =  false;
				  			StaticStrings.EnableUnityRewardedVideo_id3 =  true;
				  		}else{
				  			StaticStrings.EnableVungleRewardedVideo_id2  =  true;
				  			StaticStrings.EnableUnityRewardedVideo_id3 =  false;
				  		}
				  	}else{}
				  // The first enabled provider is tried. If it is not ready, or if no flag is on,
				  // the request goes to ShowAnyReadyRewardedVideo.
				  if(StaticStrings.EnableGoogleRewardedVideo_id1){
		            if(AdmobRewardVideo_Cs.rewardBasedVideo.IsLoaded()){
		               AdmobRewardVideo_Cs.ShowRewardBasedVideo();
			        }else{
			              ShowAnyReadyRewardedVideo();
			        }
		           }else if(StaticStrings.EnableVungleRewardedVideo_id2){
		           		if(Vungle.isAdvertAvailable()){
		           			AdsController_Cs.ShowVungleVideoAd();
		           		}else{
		           			ShowAnyReadyRewardedVideo();
		           		}
		           }else if(StaticStrings.EnableUnityRewardedVideo_id3){
		           			if(Advertisement.IsReady("rewardedVideo")){
		           				AdsController_Cs.ShowUnityRewardedAd();
		           			}else{
		           				ShowAnyReadyRewardedVideo();
		           			}
		           }else{
		           	 ShowAnyReadyRewardedVideo();
		           }
	}
	/// <summary>
	/// Ignores the flags and tries a fixed order: Admob, then Vungle, then Unity, then AppLovin.
	/// </summary>
	public void ShowAnyReadyRewardedVideo(){
		AdmobRewardVideo_Cs = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AdmobRewardVideo>();
				  AdsController_Cs = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AdsController>();
				  if(AdmobRewardVideo_Cs.rewardBasedVideo.IsLoaded()){
		               AdmobRewardVideo_Cs.ShowRewardBasedVideo();
			       }else if(Vungle.isAdvertAvailable()){
		           	 AdsController_Cs.ShowVungleVideoAd();
		           }else if(Advertisement.IsReady("rewardedVideo")){
		              AdsController_Cs.ShowUnityRewardedAd();
		           }else{
		           	//show applovin rewardedvideo
		           	ShowApplovinRewardedvid();
		           }
	}
	public void ShowApplovinRewardedvid(){
		//wait for video finish
		  		 Invoke("Call_ShowNextLevelButtonForRewarded",2f);
				   if(AppLovin.IsIncentInterstitialReady())
                    {
                        AppLovin.ShowRewardedInterstitial();
                    }
	}
}
