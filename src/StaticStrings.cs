/// <summary>
/// The game's settings and texts. Fields, not constants: some switches change at run time.
/// </summary>
public class StaticStrings {
	public static string pauseText = "PAUSED";
	public static string timeoutText = "TIME OUT";
	public static string gameOverText = "GAME OVER";
	public static string levelCompleteText = "LEVEL COMPLETE";
	public static string gameFinishedText = "GAME FINISHED";
	public static string scoreLevelCompleteText = "SCORE";
	public static string highscoreText = "NEW HIGHSCORE";
	public static string hurryUpText = "HURRY UP!";

	// PlayerPrefs keys. PrefsPoints is followed by the level number.
	public static string PrefsMaxUnlockedLvl = "MaxUnlockedLevel";
	public static string PrefsPoints = "Points";
	public static string PrefsRateWasDone = "RateWasDone";
	public static string PrefsRateDialog = "RateDialog";

	public static int LevelsCount = 20;
	public static int TimeForLevel = 300;
	public static int ShowRateDialogEvery = 3;

	public static int Leaser_DefaultVal = 3;
	public static int Bombr_DefaultVal = 3;
	public static int Flame_DefaultVal = 3;

	public static bool EnableOnScreenControls = true;
	public static bool ResetWeaponseAfterRestart = false;
	public static bool EnableRateDialog = true;
	public static bool EnableSkipLevelNextTime = false;

	// Rewarded video networks; the combo modes 4 to 6 take turns between two of them.
	public static bool EnableGoogleRewardedVideo_id1 = true;
	public static bool EnableVungleRewardedVideo_id2 = false;
	public static bool EnableUnityRewardedVideo_id3 = false;
	public static bool EnableVungleANdAdmobRewardedVideo_id4 = false;
	public static bool EnableVungleANdApplovinRewardedVideo_id5 = false;
	public static bool EnableVungleANdUnityRewardedVideo_id6 = false;
}
