// Stand-in for the Unity engine and UI: what MainMenuManager calls, one scene, and the frame loop Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Component { public GameObject gameObject; }

	public class GameObject {
		public static List<GameObject> All = [];
		public string name;
		public bool activeSelf = true;
		internal List<Component> components = [];
		public GameObject (string name) { this.name = name; All.Add (this); }
		public static GameObject Find (string name) => All.Find (g => g.activeSelf && g.name == name);
		public T AddComponent<T> () where T : Component, new() { var c = new T { gameObject = this }; components.Add (c); return c; }
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public void SetActive (bool value)
		{
			if (activeSelf != value)
				Console.WriteLine (name + (value ? " shown" : " hidden"));
			activeSelf = value;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		List<(IEnumerator routine, float at)> routines = [];
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				routines.Add ((routine, Time.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
		internal void Resume ()
		{
			foreach (var r in routines.Where (r => r.at <= Time.now).ToList ()) {
				routines.Remove (r);
				StartCoroutine (r.routine);
			}
		}
		internal void Call (string method) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
	}

	public static class Engine {
		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.now += deltaTime;
			var all = GameObject.All.SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
			var fresh = all.Where (b => !b.started).ToList ();
			fresh.ForEach (b => b.Call ("Awake"));
			fresh.ForEach (b => { b.started = true; b.Call ("Start"); });
			// Calls Update on inactive objects too, which Unity skips.
			all.ForEach (b => b.Call ("Update"));
			all.ForEach (b => b.Resume ());
		}
	}

	public class WaitForSeconds (float seconds) { internal float seconds = seconds; }

	public static class Time {
		public static float timeScale = 1, deltaTime;
		internal static float now;
	}

	public static class Random {
		static System.Random random = new ();
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogError (object message) => Console.WriteLine ("Error: " + message);
	}

	public static class Application {
		public static int loadedLevel;
		public static string loadedScene;
		public static bool isLoadingLevel => loadedScene != null;
		/// <summary>
		/// Only records the name; isLoadingLevel stays true from then on, where Unity would replace
		/// the scene.
		/// </summary>
		public static void LoadLevel (string name) => Console.WriteLine ("LoadLevel " + (loadedScene = name));
		public static void OpenURL (string url) => Console.WriteLine ("OpenURL " + url);
	}

	// Keeps key=value lines in a file, so choices last from one launch to the next.
	public static class PlayerPrefs {
		public static string path = "playerprefs.txt";
		static Dictionary<string, int> Load () => File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : [];
		public static int GetInt (string key) => Load ().GetValueOrDefault (key);
		public static void SetInt (string key, int value)
		{
			var prefs = Load ();
			prefs [key] = value;
			File.WriteAllLines (path, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public class AudioSource : Component {
		public bool isPlaying;
		public void Play () => Set (true, "Play");
		public void Pause () => Set (false, "Pause");
		public void Stop () => Set (false, "Stop");
		void Set (bool playing, string call)
		{
			isPlaying = playing;
			Console.WriteLine (gameObject.name + " " + call);
		}
	}
}

namespace UnityEngine.UI {
	public class Toggle : Component { public bool isOn; }
	public class Slider : Component { public float value, maxValue = 1; }
}
