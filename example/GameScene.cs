using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for GameScene on the stand-in engine: makes the scene's objects, wires the
/// scripts' fields as the scene would, and runs the first frame (Awake, Start). The tests build it here too.
/// </summary>
public class GameScene {
	// The screen each text sits on; the other objects sit on the GUI root.
	static readonly Dictionary<string, string> screens = new Dictionary<string, string> {
		{ "PauseText", "PauseGUI" }, { "TimeoutText", "TimeoutGUI" }, { "HurryUpText", "HurryUpGUI" },
		{ "LevelCompleteText", "LevelFinishGUI" }, { "ScoreLevelFinishText", "LevelFinishGUI" }, { "HighscoreText", "LevelFinishGUI" }
	};
	public GameMenusController menus;
	public GameMusicManager music;
	public PlayerController player;
	public AdsController ads;
	public GameObject watchVideoButton;

	public static GameScene Build(){
		GameScene scene = new GameScene();
		GameObject gui = new GameObject("GUIS");
		GameMenusController menus = scene.menus = new GameObject("GameMenus").AddComponent<GameMenusController>();
		foreach(FieldInfo field in typeof(GameMenusController).GetFields()){
			if(field.FieldType == typeof(GameObject)){
				// The level finish buttons are the screen's children that EnableLevelFinishButtons finds by name.
				bool finishButton = field.Name.StartsWith("levelComplete");
				GameObject parent = finishButton ? menus.LevelFinishGUI : screens.ContainsKey(field.Name) ? (GameObject)typeof(GameMenusController).GetField(screens[field.Name]).GetValue(menus) : gui;
				field.SetValue(menus, field.Name == "GUIS" ? gui : Child(finishButton ? field.Name.Substring("levelComplete".Length) : field.Name, parent));
			}
		}
		foreach(GameObject screen in new[]{ menus.PauseGUI, menus.TimeoutGUI, menus.LevelFinishGUI }){
			screen.SetActive(false);
		}
		foreach(GameObject button in new[]{ menus.levelCompleteRestartButton, menus.levelCompleteMenuButton, menus.levelCompleteNextLevelButton }){
			button.GetComponent<Button>().interactable = false;
		}
		menus.LevelFinishStars = new GameObject[3];
		for(int i = 0; i < 3; i++){
			menus.LevelFinishStars[i] = Child("Star" + (i + 1), menus.LevelFinishGUI);
		}
		menus.StarEnabledSprite = new Sprite { name = "StarEnabledSprite" };
		scene.watchVideoButton = Child("WatchVideoButton", menus.TimeoutGUI);
		scene.watchVideoButton.tag = "WatchVideoButton";

		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		scene.ads = camera.AddComponent<AdsController>();
		camera.AddComponent<AdmobRewardVideo>();
		menus.googleAnalytics = camera.AddComponent<GoogleAnalyticsV4>();
		scene.ads.NextLevelButtonForRewarded = Child("NextLevelButtonForRewarded", menus.TimeoutGUI);
		scene.ads.NextLevelButtonForRewarded.SetActive(false);

		GameObject musicObject = new GameObject("GameMusic");
		musicObject.AddComponent<AudioSource>();
		scene.music = musicObject.AddComponent<GameMusicManager>();
		foreach(FieldInfo field in typeof(GameMusicManager).GetFields()){
			if(field.FieldType == typeof(AudioClip)){
				// Silent placeholders: music 8 s long, effects half a second.
				field.SetValue(scene.music, AudioClip.Create(field.Name, field.Name.EndsWith("Music") ? 8 * 44100 : 22050, 1, 44100, false));
			}
		}
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		scene.player = player.AddComponent<PlayerController>();
		Engine.Run(0);
		return scene;
	}

	/// <summary>A child object with the Text, Image or Button that its name says it is read through.</summary>
	static GameObject Child(string name, GameObject parent){
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		if(name.EndsWith("Text")){
			child.AddComponent<Text>();
		}else if(name.EndsWith("Img") || name.StartsWith("Star")){
			child.AddComponent<Image>();
		}else if(name.EndsWith("Button")){
			child.AddComponent<Button>();
		}
		return child;
	}
}
