/*
 * Builds the scene, then loops over standard input until it ends, sending each non-blank line to
 * Command and printing the scene's state with Show after it. Method names are looked up by
 * reflection on the scene's scripts, and the words after the name are converted into that method's
 * arguments. When a command has made a scene load remove the menus object, GameScene is rebuilt,
 * or the loop ends if another scene was loaded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part for GameScene and takes commands from standard input, one a line:
/// "&lt;Method&gt; [args]" calls a script's method as a button, the game or Unity would, "wait &lt;seconds&gt;"
/// lets time pass, and "ad &lt;network&gt; [placement]" makes an ad arrive. After each command it prints
/// what a player would see.
/// </summary>
public class Program {
	static GameScene scene;

	public static void Main(){
		// Clears the engine's objects and timers and records GameScene as loaded, so the reload
		// check in the loop compares against it.
		SceneManager.LoadScene("GameScene");
		scene = GameScene.Build();
		Show();
		string line;
		while((line = Console.ReadLine()) != null){
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0){
				continue;
			}
			try{
				// Any failure, whether from a bad argument or from the called script itself,
				// prints one error line and the loop goes on.
				Command(words);
			}catch(Exception e){
				Console.WriteLine("error: " + e.Message);
			}
			// LoadScene empties Engine.objects, so a missing menus object means the command loaded
			// a scene.
			if(!Engine.objects.Contains(scene.menus.gameObject)){
				if(SceneManager.loadedScene != "GameScene"){
					Console.WriteLine(SceneManager.loadedScene + " is loaded; it is not part of this program, which ends here.");
					return;
				}
				scene = GameScene.Build();
			}
			Show();
		}
	}

	static void Command(string[] words){
		if(words[0] == "wait"){
			Engine.Run((float)Argument(words.ElementAtOrDefault(1), typeof(float)));
			return;
		}
		if(words[0] == "ad"){
			switch(words.ElementAtOrDefault(1)){
			case "admob": RewardBasedVideoAd.Instance.loaded = true; break;
			case "vungle": Vungle.adReady = true; break;
			// Without a placement, this readies the one ShowUnityRewardedAd shows; "video" is the
			// placement loadAd shows.
			case "unity": Advertisement.readyPlacements.Add(words.ElementAtOrDefault(2) ?? "rewardedVideo"); break;
			case "applovin": AppLovin.incentReady = true; break;
			default: Console.WriteLine("ad networks: admob, vungle, unity [placement], applovin"); break;
			}
			return;
		}
		// Searched in this order, and the first script that declares the method gets the call.
		// DeclaredOnly keeps inherited members such as Invoke or GetComponent from matching.
		Component[] scripts = { scene.menus, scene.music, scene.player, scene.ads, scene.ads.GetComponent<AdmobRewardVideo>() };
		foreach(Component script in scripts){
			MethodInfo method = script.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
			if(method == null){
				continue;
			}
			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			for(int i = 0; i < parameters.Length; i++){
				// A word is converted when there is one; otherwise the parameter's default is used
				// if it has one. For a method taking (int a, bool b = false), "Method 5" passes 5
				// and false, and "Method" alone fails for a. Extra words are ignored.
				values[i] = i + 1 < words.Length || !parameters[i].HasDefaultValue ? Argument(words.ElementAtOrDefault(i + 1), parameters[i].ParameterType) : parameters[i].DefaultValue;
			}
			object result = method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, values, null);
			if(method.ReturnType != typeof(void)){
				Console.WriteLine(words[0] + " returned " + result);
			}
			return;
		}
		Console.WriteLine("unknown method: " + words[0]);
	}

	static object Argument(string word, Type type){
		try{
			if(type == typeof(AudioClip)){
				// An AudioClip is named by the music manager's field, such as UndergroundMusic; an
				// unknown name fails and becomes the bad argument message.
				return (AudioClip)typeof(GameMusicManager).GetField(word).GetValue(scene.music);
			}
			return Convert.ChangeType(word ?? throw new FormatException(), type, CultureInfo.InvariantCulture);
		}catch(Exception){
			throw new FormatException(word == null ? "an argument is missing" : "bad argument '" + word + "': a " + type.Name + " is wanted");
		}
	}

	static void Show(){
		GameMenusController menus = scene.menus;
		GameObject[] objects = typeof(GameMenusController).GetFields().Where(f => f.FieldType == typeof(GameObject)).Select(f => (GameObject)f.GetValue(menus)).ToArray();
		AudioSource music = scene.music.GetComponent<AudioSource>();
		PrintLine("screens", objects.Where(o => o.name.Contains("GUI") && o.activeSelf).Select(o => o.name));
		// A text is listed only when it and all its parents are active and it is not empty;
		// newlines become spaces to keep it on one line.
		PrintLine("texts", objects.Where(o => Shown(o) && !string.IsNullOrEmpty(o.GetComponent<Text>()?.text)).Select(o => o.name + " \"" + o.GetComponent<Text>().text.Replace("\n", " ") + "\""));
		PrintLine("bars", new[]{ "time", "score", "coins" }.Select(n => n + " " + Fill(objects.First(o => o.name.ToLower() == n + "frontimg"))));
		PrintLine("stars", menus.LevelFinishStars.Select(s => s.GetComponent<Image>().sprite?.name ?? "empty"));
		Console.WriteLine("watch video button scale " + scene.watchVideoButton.transform.localScale.x + ", next level button for rewarded " + (scene.ads.NextLevelButtonForRewarded.activeSelf ? "shown" : "hidden"));
		// Effects are counted as objects named Temporary AudioSource still in the scene.
		Console.WriteLine("timeScale " + Time.timeScale + ", music " + (music.clip?.name ?? "none") + " at volume " + music.volume + ", effects playing " + Engine.objects.Count(o => o.name == "Temporary AudioSource"));
		Console.WriteLine("coins " + GameManager.Instance.coins + ", score " + GameManager.Instance.score + ", level " + GameManager.Instance.CurrentLevel + ", saved unlocked level " + PlayerPrefs.GetInt(StaticStrings.PrefsMaxUnlockedLvl) + ", rate counter " + PlayerPrefs.GetInt(StaticStrings.PrefsRateDialog) + ", scene " + SceneManager.loadedScene);
		Console.WriteLine();
	}

	static bool Shown(GameObject o){
		return o.activeSelf && (o.transform.parent == null || Shown(o.transform.parent.gameObject));
	}

	static string Fill(GameObject bar){
		// Two decimals, so three quarters prints as 0.75 and a full bar as 1.00.
		return bar.GetComponent<Image>().fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
	}

	static void PrintLine(string title, IEnumerable<string> items){
		Console.WriteLine(title + ": " + string.Join(", ", items));
	}
}
