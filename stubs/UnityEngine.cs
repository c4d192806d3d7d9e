// A plain stand-in for the Unity engine: no rendering, no sound output, no scene files. It holds the
// scene's objects and components, game time, Invoke and Destroy timers and PlayerPrefs in memory, with
// only the members the game's scripts call. Engine is the stand-in's own part, for the host that
// builds a scene and runs its frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>Removes obj from the scene once t seconds of game time have passed.</summary>
		public static void Destroy(Object obj, float t = 0f){
			Engine.Schedule(t, () => Engine.objects.Remove(obj as GameObject));
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		/// <summary>Calls the method of that name, private ones too, after time seconds of game time.</summary>
		public void Invoke(string methodName, float time){
			Engine.Schedule(time, () => Engine.Call(this, methodName), (this, methodName));
		}
		/// <summary>Drops this behaviour's pending Invoke calls of that method.</summary>
		public void CancelInvoke(string methodName){
			Engine.Cancel((this, methodName));
		}
	}

	public class GameObject : Object {
		public string tag;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			// Every object's transform is a RectTransform, as on a UI canvas.
			transform = AddComponent<RectTransform>();
			Engine.objects.Add(this);
		}
		public void SetActive(bool value){
			activeSelf = value;
		}
		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}
		public T AddComponent<T>() where T : Component, new(){
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.fresh.Add(component);
			return component;
		}
		public static GameObject FindGameObjectWithTag(string tag){
			return Engine.objects.FirstOrDefault(o => o.tag == tag);
		}
	}

	public class Transform : Component {
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		/// <summary>The child of that name.</summary>
		public Transform Find(string childName){
			return Engine.objects.Select(o => o.transform).FirstOrDefault(t => t.parent == this && t.gameObject.name == childName);
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream){
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1;
		public float spatialBlend;
		public bool isPlaying { get; private set; }

		public void Play(){
			isPlaying = true;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>Game time: it moves by the frame's time times timeScale.</summary>
		public static float time { get; internal set; }
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0){
			return ints.TryGetValue(key, out int value) ? value : defaultValue;
		}
		public static void SetInt(string key, int value){
			ints[key] = value;
		}
		public static void Save(){
		}
		public static void DeleteAll(){
			ints.Clear();
		}
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header){
		}
	}

	public class SpaceAttribute : Attribute {
		public SpaceAttribute(float height){
		}
	}

	/// <summary>
	/// The stand-in's own part: the scene's objects, the pending Invoke and Destroy timers, and Run,
	/// which plays frames for the host.
	/// </summary>
	public static class Engine {
		const float Frame = 1 / 32f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> fresh = new List<Component>();
		static readonly List<(float when, Action action, object key)> timers = new List<(float, Action, object)>();

		internal static void Schedule(float delay, Action action, object key = null){
			timers.Add((Time.time + delay, action, key));
		}
		internal static void Cancel(object key){
			timers.RemoveAll(t => key.Equals(t.key));
		}
		internal static void Call(object target, string method){
			target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
		internal static void Clear(){
			objects.Clear();
			fresh.Clear();
			timers.Clear();
		}
		/// <summary>
		/// Runs frames over that many seconds (one frame for 0): Awake and then Start on the components
		/// added since the last frame, Update on every component, then game time moves by the frame
		/// times Time.timeScale, and the timers due by then fire in time order.
		/// </summary>
		public static void Run(float seconds){
			do{
				List<Component> starting = new List<Component>(fresh);
				fresh.Clear();
				starting.ForEach(c => Call(c, "Awake"));
				starting.ForEach(c => Call(c, "Start"));
				objects.SelectMany(o => o.components).ToList().ForEach(c => Call(c, "Update"));
				float frame = Math.Min(Frame, seconds);
				seconds -= frame;
				float end = Time.time + frame * Time.timeScale;
				while(timers.Any(t => t.when <= end)){
					var due = timers.Where(t => t.when <= end).OrderBy(t => t.when).First();
					timers.Remove(due);
					Time.time = due.when;
					due.action();
				}
				Time.time = end;
			}while(seconds > 0);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : Component {
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>The scene loaded last, for the host that builds it.</summary>
		public static string loadedScene { get; private set; }

		/// <summary>The current scene's objects and their pending timers are gone.</summary>
		public static void LoadScene(string sceneName){
			Engine.Clear();
			loadedScene = sceneName;
		}
	}
}
