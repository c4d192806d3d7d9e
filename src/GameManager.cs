using UnityEngine;

/// <summary>
/// The state the game's scripts share for the whole run. It is not a component, so it outlives scene
/// loads; it is made on first use.
/// </summary>
public class GameManager {
	static GameManager instance;

	public static GameManager Instance{
		get{
			if(instance == null){
				instance = new GameManager();
			}
			return instance;
		}
	}

	public GameMenusController gameMenusController;
	public GameMusicManager MusicManager;
	public PlayerController playerController;
	public GameObject GameGUICanvas;
	public GameObject gameCoinsObject;

	public int CurrentLevel = 1;
	public int coins;
	public int score;
	public int LeaserVal;
	public int BombVal;
	public int FlameVal;
	public bool gameStarted;

	/// <summary>
	/// Clears the play state left behind when leaving the level.
	/// </summary>
	public void Reset(){
		score = 0;
		coins = 0;
		gameStarted = false;
	}
}
