using UnityEngine;

/// <summary>
/// The player's state that the screens and the music read, and the level's timer. Movement, enemies,
/// the star pick-up and the flag set the public fields; they are not part of this commit.
/// </summary>
public class PlayerController : MonoBehaviour {
	public bool dead;
	public bool levelFinished;
	public bool protectedByStar;
	int timeLeft;

	void Start () {
		GameManager.Instance.playerController = this;
	}
	public bool isLevelFinished(){
		return levelFinished;
	}
	public bool GetDead(){
		return dead;
	}
	public void DisableProtectedByStar(){
		protectedByStar = false;
	}
	/// <summary>
	/// Counts the level's time down in seconds of game time, so it holds while the game is paused.
	/// </summary>
	public void startTimer(){
		GameManager.Instance.gameStarted = true;
		timeLeft = StaticStrings.TimeForLevel;
		Invoke("CountDown", 1);
	}
	void CountDown(){
		if(dead || levelFinished){
			return;
		}
		timeLeft--;
		GameManager.Instance.gameMenusController.UpdateTimeText(timeLeft);
		if(timeLeft > 0){
			Invoke("CountDown", 1);
		}else{
			GameManager.Instance.gameMenusController.TimeoutShow();
		}
	}
}
