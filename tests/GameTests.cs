/*
 * Checks the game's scripts with xUnit, building a fresh GameScene before each test through the
 * same Build the console host uses. Tests call the scripts' public methods, reach private Unity
 * callbacks through reflection, and use Engine.Run to let game time pass. They then assert on
 * screens, texts, bars, PlayerPrefs, GameManager and the ad networks' ready state. The engine,
 * GameManager and the settings are static and survive between tests, so the constructor puts them
 * back first.
 */
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's objects, game time and timers are shared state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game's scripts as the game does, on the scene that the example builds.
/// </summary>
public class GameTests {
	GameScene scene;
	GameMenusController menus;
	GameMusicManager musicManager;
	AudioSource music;

	// The settings as the game starts, before any test changes them.
	static readonly (FieldInfo field, object value)[] settings = typeof(StaticStrings).GetFields().Select(f => (f, f.GetValue(null))).ToArray();

	/// <summary>
	/// Resets PlayerPrefs, GameManager, ad readiness and the settings before a new scene is built.
	/// Time.timeScale is left as it is; the scene's start sets it to 1.
	/// </summary>
	public GameTests(){
		// settings was read once, before any constructor ran, so these are the values the class
		// started with.
		foreach(var setting in settings){
			setting.field.SetValue(null, setting.value);
		}
		PlayerPrefs.DeleteAll();
		GameManager.Instance.Reset();
		GameManager.Instance.CurrentLevel = 1;
		Vungle.adReady = AppLovin.incentReady = RewardBasedVideoAd.Instance.loaded = false;
		Advertisement.readyPlacements.Clear();
		LoadGameScene();
	}

	/// <summary>
	/// LoadScene runs first, so the previous scene's objects and pending timers are gone before
	/// Build adds the new ones.
	/// </summary>
	void LoadGameScene(){
		SceneManager.LoadScene("GameScene");
		scene = GameScene.Build();
		menus = scene.menus;
		musicManager = scene.music;
		music = musicManager.GetComponent<AudioSource>();
	}

	static float Fill(GameObject bar){
		return bar.GetComponent<Image>().fillAmount;
	}

	static string TextOf(GameObject textObject){
		return textObject.GetComponent<Text>().text;
	}

	void AssertGameStopped(GameObject screen){
		Assert.True(screen.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, music.volume);
	}

	[Fact]
	public void SceneStartRegistersAndShowsGetReadyScreen(){
		// Set to 0 first, so the assertion below shows the scene's start brought the time scale
		// back to 1.
		Time.timeScale = 0;
		LoadGameScene();
		Assert.True(menus.GUIS.activeSelf);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Same(menus, GameManager.Instance.gameMenusController);
		Assert.Same(menus.MainGUI, GameManager.Instance.GameGUICanvas);
		Assert.Same(menus.CoinsText, GameManager.Instance.gameCoinsObject);
		Assert.Equal(1, Time.timeScale);
		Assert.True(menus.GetReadyGUI.activeSelf && menus.LoadingGUI.activeSelf);
		Assert.False(menus.MainGUI.activeSelf || menus.StoreGUI.activeSelf || menus.HurryUpGUI.activeSelf || menus.RateGUI.activeSelf || menus.HighscoreText.activeSelf);
		Assert.Equal(StaticStrings.pauseText, TextOf(menus.PauseText));
		Assert.Equal(StaticStrings.hurryUpText, TextOf(menus.HurryUpText));
	}

	[Fact]
	public void StartGameResetsWeaponsShowsControlsAndTheTimerRunsOutToTimeout(){
		StaticStrings.EnableOnScreenControls = false;
		StaticStrings.TimeForLevel = 4;
		GameManager.Instance.BombVal = 0;
		menus.StartGame();
		Assert.Equal(StaticStrings.Bombr_DefaultVal, GameManager.Instance.BombVal);
		Assert.True(menus.MainGUI.activeSelf);
		Assert.False(menus.ControlsGUI.activeSelf);
		Assert.True(GameManager.Instance.gameStarted);
		// The first tick after one second of game time leaves 3 of the 4 seconds, so the time bar
		// fills 3 / 4 = 0.75.
		Engine.Run(1);
		Assert.Equal(0.75f, Fill(menus.TimeFrontImg));
		// Ticks at 2, 3 and 4 seconds bring the count to 0, and reaching it shows the timeout
		// screen.
		Engine.Run(3);
		AssertGameStopped(menus.TimeoutGUI);
	}

	[Fact]
	public void PauseAndResume(){
		menus.StartGame();
		// A volume other than 1 shows that resuming brings back the volume saved at pause rather
		// than a fixed one.
		music.volume = 0.7f;
		menus.PauseGame();
		AssertGameStopped(menus.PauseGUI);
		Assert.False(menus.MainGUI.activeSelf);
		menus.ResumeGame();
		Assert.Equal(0.7f, music.volume);
		Assert.Equal(1, Time.timeScale);
		Assert.True(menus.MainGUI.activeSelf);
		Assert.False(menus.PauseGUI.activeSelf || menus.StoreGUI.activeSelf || menus.LoadingGUI.activeSelf);
	}

	[Fact]
	public void PauseIsIgnoredOnceTheLevelIsFinished(){
		scene.player.levelFinished = true;
		menus.PauseGame();
		Assert.False(menus.PauseGUI.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AppPauseAutoPausesOnlyMidGameWithNoMenuOpen(){
		// OnApplicationPause is private, as Unity calls it, so the test finds and calls it by
		// reflection.
		MethodInfo onApplicationPause = typeof(GameMenusController).GetMethod("OnApplicationPause", BindingFlags.NonPublic | BindingFlags.Instance);
		// Before StartGame, leaving the app does not pause. With the store open, a menu is already
		// up. false marks the app coming back. Only true mid-game with no menu open opens the
		// pause screen.
		onApplicationPause.Invoke(menus, new object[]{ true });
		Assert.False(menus.PauseGUI.activeSelf);
		menus.StartGame();
		menus.ShowStoreGUI();
		onApplicationPause.Invoke(menus, new object[]{ true });
		Assert.False(menus.PauseGUI.activeSelf);
		menus.ResumeGame();
		onApplicationPause.Invoke(menus, new object[]{ false });
		Assert.False(menus.PauseGUI.activeSelf);
		onApplicationPause.Invoke(menus, new object[]{ true });
		Assert.True(menus.PauseGUI.activeSelf);
	}

	[Fact]
	public void TimeoutAndStoreScreensStopTheGame(){
		menus.TimeoutShow();
		AssertGameStopped(menus.TimeoutGUI);
		Assert.Equal(StaticStrings.timeoutText, TextOf(menus.TimeoutText));
		menus.ResumeGame();
		menus.ShowStoreGUI();
		AssertGameStopped(menus.StoreGUI);
		Assert.False(menus.MainGUI.activeSelf);
	}

	[Fact]
	public void GameOverShowsInterstitialAndGameOverTextAndLeavesTimeRunning(){
		// Makes the interstitial placement ready; loadAd shows "video" only when it is ready, and
		// showing removes it.
		Advertisement.readyPlacements.Add("video");
		menus.GameOverShow();
		Assert.False(Advertisement.IsReady("video"));
		Assert.Equal(StaticStrings.gameOverText, TextOf(menus.TimeoutText));
		Assert.True(menus.TimeoutGUI.activeSelf);
		// Game over mutes the music but keeps timeScale at 1, unlike the timeout screen.
		Assert.Equal(0, music.volume);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void WatchVideoButtonShownOnlyWhenANetworkHasAnAdAfterALevelFinish(){
		AppLovin.incentReady = true;
		scene.watchVideoButton.transform.localScale = new Vector3(0, 0, 0);
		// No level has been finished yet, so even with AppLovin ready the button keeps its scale
		// of 0.
		menus.GameOverShow();
		Assert.Equal(0, scene.watchVideoButton.transform.localScale.x);
		AppLovin.incentReady = false;
		menus.LevelFinishShow();
		// Vungle's flag is off, so its ad does not count.
		Vungle.adReady = true;
		menus.GameOverShow();
		Assert.Equal(0, scene.watchVideoButton.transform.localScale.x);
		AppLovin.incentReady = true;
		menus.GameOverShow();
		// After a finish, AppLovin's ready ad is enough to scale the button up to 1.
		Assert.Equal(1, scene.watchVideoButton.transform.localScale.x);
	}

	[Fact]
	public void LevelFinishShowsScreenStarsScoreHighscoreAndButtons(){
		menus.ShowHurryUpText();
		menus.LevelFinishShow();
		AssertGameStopped(menus.LevelFinishGUI);
		Assert.False(menus.HurryUpGUI.activeSelf);
		Assert.True(StaticStrings.EnableSkipLevelNextTime);
		// The argument picks one star by zero-based index: 2 gives the third star the enabled
		// sprite and leaves the first two with none.
		menus.UpdateLevelFinishStars(2);
		Assert.Equal(new Sprite[]{ null, null, menus.StarEnabledSprite }, menus.LevelFinishStars.Select(s => s.GetComponent<Image>().sprite));
		menus.UpdateLevelFinishScoreText(1200);
		Assert.Equal(StaticStrings.scoreLevelCompleteText + "\n1200", TextOf(menus.ScoreLevelFinishText));
		menus.UpdateLevelFinishHighScoreText("BEST 1200");
		menus.ShowLevelFinishHighScoreText();
		Assert.True(menus.HighscoreText.activeSelf);
		Assert.Equal("BEST 1200", TextOf(menus.HighscoreText));
		menus.EnableLevelFinishButtons();
		Assert.All(new[]{ menus.levelCompleteRestartButton, menus.levelCompleteMenuButton, menus.levelCompleteNextLevelButton }, b => Assert.True(b.GetComponent<Button>().interactable));
	}

	[Fact]
	public void LastLevelFinishHidesNextButtonAndMovesTheOtherTwo(){
		menus.levelCompleteMenuButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -40);
		// true marks the last level: the next level button hides, and restart and menu move to x
		// -60 and 60 while the menu button keeps its y of -40.
		menus.LevelFinishShow(true);
		Assert.False(menus.levelCompleteNextLevelButton.activeSelf);
		Assert.Equal(-60, menus.levelCompleteRestartButton.GetComponent<RectTransform>().anchoredPosition.x);
		Assert.Equal(60, menus.levelCompleteMenuButton.GetComponent<RectTransform>().anchoredPosition.x);
		Assert.Equal(-40, menus.levelCompleteMenuButton.GetComponent<RectTransform>().anchoredPosition.y);
		Assert.Equal(StaticStrings.gameFinishedText, TextOf(menus.LevelCompleteText));
		Assert.False(StaticStrings.EnableSkipLevelNextTime);
	}

	[Fact]
	public void RateDialogOnEveryThirdFinishNeverOnceRated(){
		// Six level finishes; the rate screen is closed before each so that only that call can
		// open it.
		bool[] shown = new bool[6];
		for(int i = 0; i < 6; i++){
			if(i == 3){
				// Rated from the fourth call on, so the sixth call, next in turn after the third,
				// shows nothing.
				PlayerPrefs.SetInt(StaticStrings.PrefsRateWasDone, 1);
			}
			menus.RateGUI.SetActive(false);
			menus.EnableLevelFinishButtons();
			shown[i] = menus.RateGUI.activeSelf;
		}
		Assert.Equal(new[]{ false, false, true, false, false, false }, shown);
	}

	[Fact]
	public void RestartReloadsGameSceneResettingWeaponsOnlyWhenSet(){
		GameManager.Instance.BombVal = 0;
		// The scene is cleared and not rebuilt, so this call and the second one below run on
		// objects no longer in the scene.
		menus.RestartLevel();
		Assert.True(menus.LoadingGUI.activeSelf);
		Assert.Empty(Engine.objects);
		Assert.Equal("GameScene", SceneManager.loadedScene);
		Assert.True(StaticStrings.EnableSkipLevelNextTime);
		Assert.Equal(0, GameManager.Instance.BombVal);
		StaticStrings.ResetWeaponseAfterRestart = true;
		menus.RestartLevel();
		Assert.Equal(StaticStrings.Bombr_DefaultVal, GameManager.Instance.BombVal);
	}

	[Fact]
	public void NextLevelAndMenuLoadMenuSceneAndMenuResetsGameManager(){
		// Both ways out load MenuScene; only GoToMenu clears score, coins and gameStarted.
		menus.LoadNextLevel();
		Assert.Equal("MenuScene", SceneManager.loadedScene);
		LoadGameScene();
		GameManager.Instance.score = 500;
		GameManager.Instance.coins = 7;
		GameManager.Instance.gameStarted = true;
		menus.GoToMenu();
		Assert.Equal("MenuScene", SceneManager.loadedScene);
		Assert.Equal((0, 0, false), (GameManager.Instance.score, GameManager.Instance.coins, GameManager.Instance.gameStarted));
	}

	[Fact]
	public void BarsFillAgainstTheirScalesClampedToZeroAndOne(){
		// The time bar's scale is TimeForLevel: 150 of 300 seconds fills 0.5.
		menus.UpdateTimeText(150);
		Assert.Equal(0.5f, Fill(menus.TimeFrontImg));
		// Coins are added and measured against 500 below that amount: 250 gives 0.5, and 350 more
		// makes 600, which is clamped to a full bar.
		menus.UpdateCoinsText(250);
		Assert.Equal(0.5f, Fill(menus.coinsFrontImg));
		menus.UpdateCoinsText(350);
		Assert.Equal(1, Fill(menus.coinsFrontImg));
		Assert.Equal(600, GameManager.Instance.coins);
		// true sets the count instead of adding: coins become -400, clamped to 0, and adding 700
		// afterwards leaves 300.
		menus.UpdateCoinsText(-400, true);
		Assert.Equal(0, Fill(menus.coinsFrontImg));
		// From 500 coins up, the call's own amount is the scale.
		menus.UpdateCoinsText(700);
		Assert.Equal(300f / 700, Fill(menus.coinsFrontImg));
		// With no saved points for the level, 1000 of 2000 fills 0.5.
		menus.UpdateScoreText(1000);
		Assert.Equal(0.5f, Fill(menus.ScoreFrontImg));
		// Key "Points1" holds level 1's saved points, which become the scale; true sets the score
		// to 1000, so the bar fills 1000 / 4000 = 0.25.
		PlayerPrefs.SetInt(StaticStrings.PrefsPoints + 1, 4000);
		menus.UpdateScoreText(1000, true);
		Assert.Equal(0.25f, Fill(menus.ScoreFrontImg));
		Assert.Equal(1000, GameManager.Instance.score);
	}

	[Fact]
	public void HurryUpHidesAfterFiveSecondsOfGameTimeHeldWhilePaused(){
		menus.ShowHurryUpText();
		Engine.Run(4.5f);
		menus.PauseGame();
		// timeScale is 0 while paused, so these 10 seconds move game time by nothing, and the last
		// 0.5 seconds then reach 5.
		Engine.Run(10);
		Assert.True(menus.HurryUpGUI.activeSelf);
		menus.ResumeGame();
		Engine.Run(0.5f);
		Assert.False(menus.HurryUpGUI.activeSelf);
	}

	[Fact]
	public void RewardedVideoShowsNextLevelButtonWhoseClickUnlocksAndReloads(){
		RewardBasedVideoAd.Instance.loaded = true;
		// The AdMob ad is ready, so it plays, and its reward event makes AdsController show the
		// next level button.
		menus.SHowRewardedVideoClicked();
		Assert.False(RewardBasedVideoAd.Instance.IsLoaded());
		Assert.True(scene.ads.NextLevelButtonForRewarded.activeSelf);
		StaticStrings.EnableSkipLevelNextTime = true;
		// The button's click from level 1 saves and moves to level 2, clears the skip flag and
		// reloads GameScene.
		menus.AfterRewardedVideoHandller();
		Assert.Equal(2, PlayerPrefs.GetInt(StaticStrings.PrefsMaxUnlockedLvl));
		Assert.Equal(2, GameManager.Instance.CurrentLevel);
		Assert.False(StaticStrings.EnableSkipLevelNextTime);
		Assert.Empty(Engine.objects);
		Assert.Equal("GameScene", SceneManager.loadedScene);
	}

	[Fact]
	public void UnlockNeverPassesLevelsCountNorLowersTheSavedLevel(){
		PlayerPrefs.SetInt(StaticStrings.PrefsMaxUnlockedLvl, 5);
		GameManager.Instance.CurrentLevel = 2;
		// With 5 already saved, unlocking from level 2 does not lower it, and play moves to level
		// 5.
		menus.AfterRewardedVideoHandller();
		Assert.Equal(5, GameManager.Instance.CurrentLevel);
		PlayerPrefs.SetInt(StaticStrings.PrefsMaxUnlockedLvl, StaticStrings.LevelsCount - 1);
		GameManager.Instance.CurrentLevel = StaticStrings.LevelsCount;
		// At the last level there is no level past LevelsCount to unlock, so the saved LevelsCount
		// - 1 stays.
		menus.AfterRewardedVideoHandller();
		Assert.Equal(StaticStrings.LevelsCount - 1, PlayerPrefs.GetInt(StaticStrings.PrefsMaxUnlockedLvl));
	}

	[Fact]
	public void ComboModesTakeTurnsBetweenTheirNetworks(){
		StaticStrings.EnableVungleANdAdmobRewardedVideo_id4 = true;
		// Mode 4 with both ready: the first click plays Vungle, the second AdMob.
		RewardBasedVideoAd.Instance.loaded = Vungle.adReady = true;
		menus.SHowRewardedVideoClicked();
		Assert.True(RewardBasedVideoAd.Instance.loaded && !Vungle.adReady);
		menus.SHowRewardedVideoClicked();
		Assert.False(RewardBasedVideoAd.Instance.loaded);

		StaticStrings.EnableVungleANdAdmobRewardedVideo_id4 = StaticStrings.EnableGoogleRewardedVideo_id1 = false;
		// Mode 5 takes turns by switching the Vungle flag on, then off.
		StaticStrings.EnableVungleANdApplovinRewardedVideo_id5 = true;
		menus.SHowRewardedVideoClicked();
		Assert.True(StaticStrings.EnableVungleRewardedVideo_id2);
		menus.SHowRewardedVideoClicked();
		Assert.False(StaticStrings.EnableVungleRewardedVideo_id2);

		StaticStrings.EnableVungleANdApplovinRewardedVideo_id5 = false;
		StaticStrings.EnableVungleANdUnityRewardedVideo_id6 = true;
		// Mode 6 plays Vungle first, then the Unity placement, while Vungle's fresh ad stays.
		Vungle.adReady = true;
		Advertisement.readyPlacements.Add("rewardedVideo");
		menus.SHowRewardedVideoClicked();
		Assert.True(Advertisement.IsReady("rewardedVideo") && !Vungle.adReady);
		Vungle.adReady = true;
		menus.SHowRewardedVideoClicked();
		Assert.True(!Advertisement.IsReady("rewardedVideo") && Vungle.adReady);
	}

	[Fact]
	public void RewardedVideoFallsBackInOrderAdMobVungleUnityAppLovin(){
		// Only AdMob's flag is on but no AdMob ad is ready, so each click falls back to the first
		// ready network in the order AdMob, Vungle, Unity, AppLovin.
		Vungle.adReady = AppLovin.incentReady = true;
		Advertisement.readyPlacements.Add("rewardedVideo");
		menus.SHowRewardedVideoClicked();
		Assert.False(Vungle.adReady);
		menus.SHowRewardedVideoClicked();
		Assert.False(Advertisement.IsReady("rewardedVideo"));
		Assert.True(AppLovin.incentReady);
		menus.SHowRewardedVideoClicked();
		Assert.False(AppLovin.incentReady);

		StaticStrings.EnableGoogleRewardedVideo_id1 = false;
		StaticStrings.EnableVungleRewardedVideo_id2 = true;
		// With Vungle chosen and no Vungle ad ready, the fallback starts at AdMob, so AppLovin's
		// ad is left.
		RewardBasedVideoAd.Instance.loaded = AppLovin.incentReady = true;
		menus.SHowRewardedVideoClicked();
		Assert.False(RewardBasedVideoAd.Instance.loaded);
		Assert.True(AppLovin.incentReady);
	}

	[Fact]
	public void NextLevelButtonShownAfterEachNetworksVideo(){
		GameObject button = scene.ads.NextLevelButtonForRewarded;
		Vungle.adReady = true;
		// Vungle's finish event, which AdsController subscribes to in Start, shows the button.
		menus.ShowAnyReadyRewardedVideo();
		Assert.True(button.activeSelf);
		button.SetActive(false);
		Advertisement.readyPlacements.Add("rewardedVideo");
		menus.ShowAnyReadyRewardedVideo();
		Assert.True(button.activeSelf);
		button.SetActive(false);
		AppLovin.incentReady = true;
		menus.ShowAnyReadyRewardedVideo();
		// AppLovin's show reports nothing back; the button appears only after game time passes,
		// within the two seconds run below.
		Assert.False(AppLovin.incentReady || button.activeSelf);
		Engine.Run(2);
		Assert.True(button.activeSelf);
	}

	[Fact]
	public void HideAndShowGUIsAndPercentageHelpers(){
		menus.StartGame();
		menus.HideMainGUI();
		Assert.False(menus.MainGUI.activeSelf);
		menus.HideGUIS();
		Assert.False(menus.GUIS.activeSelf);
		menus.ShowGUIS();
		Assert.True(menus.GUIS.activeSelf);
		Assert.Equal(10, GameMenusController.PercentageCalculatorGetPercentOf(20, 50));
		Assert.Equal(25, GameMenusController.PercentageCalculatorFromTwoValues(10, 40));
	}

	[Fact]
	public void MusicRegistersAndUsesCastleMusicOnEveryTenthLevel(){
		Assert.Same(musicManager, GameManager.Instance.MusicManager);
		musicManager.PlayMainClip();
		Assert.Same(musicManager.MainMusic, music.clip);
		// Level 20 is a tenth level; the scene is rebuilt with it set, as starting that level
		// would be.
		GameManager.Instance.CurrentLevel = 20;
		LoadGameScene();
		musicManager.PlayMainClip();
		Assert.Same(musicManager.CastleMusic, music.clip);
	}

	[Fact]
	public void TracksAreHeldDuringStarMusicAndResumedAfterIt(){
		musicManager.PlayCloudsMusic();
		Assert.Same(musicManager.CloudsMusic, music.clip);
		Assert.True(music.isPlaying);
		scene.player.protectedByStar = true;
		musicManager.PlayStarMusic();
		// Asked for during the star, the water track is held: the star keeps playing while
		// GetAudioClip reports water.
		musicManager.PlayWaterMusic();
		Assert.Same(musicManager.StarMusic, music.clip);
		Assert.Same(musicManager.WaterMusic, musicManager.GetAudioClip());
		// A second star halfway through gets its full length: the first star's timers are dropped.
		Engine.Run(musicManager.StarMusic.length / 2);
		musicManager.PlayStarMusic();
		// Star music lasts 8 seconds. A second star at 4 ends at 12, so at 8 the star still plays
		// and protection holds. At 12 the held water track resumes.
		Engine.Run(musicManager.StarMusic.length / 2);
		Assert.Same(musicManager.StarMusic, music.clip);
		Assert.True(scene.player.protectedByStar);
		Engine.Run(musicManager.StarMusic.length / 2);
		Assert.Same(musicManager.WaterMusic, music.clip);
		Assert.False(scene.player.protectedByStar);
		musicManager.PlayAudioClip(musicManager.UndergroundMusic);
		Assert.Same(musicManager.UndergroundMusic, music.clip);
	}

	[Fact]
	public void StarMusicNotResumedAfterDeathOrLevelEndAndBossMusicCutsIn(){
		scene.player.dead = true;
		// A dead player gets no track back when the star ends, and neither does a finished level.
		musicManager.PlayStarMusic();
		Engine.Run(musicManager.StarMusic.length);
		Assert.Same(musicManager.StarMusic, music.clip);
		scene.player.dead = false;
		scene.player.levelFinished = true;
		musicManager.PlayStarMusic();
		Engine.Run(musicManager.StarMusic.length);
		Assert.Same(musicManager.StarMusic, music.clip);
		musicManager.PlayBossMusic();
		Assert.Same(musicManager.BossMusic, music.clip);
	}

	[Fact]
	public void MutingTwiceKeepsTheRealVolume(){
		music.volume = 0.6f;
		musicManager.MuteMusic(true);
		// The second mute must not save the 0 left by the first as the volume to return to.
		musicManager.MuteMusic(true);
		Assert.Equal(0, music.volume);
		musicManager.MuteMusic(false);
		Assert.Equal(0.6f, music.volume);
	}

	[Fact]
	public void EachEffectPlaysItsOwnClipOnA2DSourceRemovedAfterItsLength(){
		MethodInfo[] sounds = typeof(GameMusicManager).GetMethods().Where(m => m.Name.EndsWith("Sound")).ToArray();
		foreach(MethodInfo sound in sounds){
			sound.Invoke(musicManager, null);
		}
		AudioSource[] sources = Engine.objects.Where(o => o.name == "Temporary AudioSource").Select(o => o.GetComponent<AudioSource>()).ToArray();
		// There are as many distinct clips as methods, so no two effects share a clip.
		Assert.Equal(sounds.Length, sources.Select(s => s.clip).Distinct().Count());
		Assert.All(sources, s => Assert.True(s.isPlaying && s.spatialBlend == 0));
		// Clips whose names do not end in Music are 22050 samples at 44100 Hz, half a second, the
		// same as coinClip. This run removes every temporary source.
		Engine.Run(musicManager.coinClip.length);
		Assert.DoesNotContain(Engine.objects, o => o.name == "Temporary AudioSource");
	}
}
