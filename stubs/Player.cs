// Stand-in for the Unity player: the frame loop, scene loading, time, input, saved preferences and logging.
// Player is a host class of this stand-in, not Unity's: the example and the tests drive frames with it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Player
	{
		// The scenes: the builder at each build index makes that scene's objects.
		public static Action[] Levels;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool loading, makingPrefab;
		internal static int pendingLevel = -1, frame;
		// One frame's time, also the physics step that Force and Acceleration act over.
		internal const float frameTime = 0.02f;

		// A GameObject kept out of the scene, for Instantiate.
		public static GameObject Prefab(string name, params Type[] components)
		{
			makingPrefab = true;
			try { return new GameObject(name, components); }
			finally { makingPrefab = false; }
		}

		// One frame of 0.02 s: a pending level, Start, Update, coroutines, tweens, time.
		public static void Step()
		{
			if (pendingLevel >= 0) Load();
			frame++;
			// Every frame here lasts 0.02 s before scaling; Unity's deltaTime follows the real
			// frame rate.
			Time.deltaTime = frameTime * Time.timeScale;
			Time.now += Time.deltaTime;
			List<MonoBehaviour> waiting;
			while ((waiting = Running().Where(b => !b.started).ToList()).Count > 0)
				foreach (MonoBehaviour b in waiting)
					if (!b.started && !b.destroyed) { b.started = true; b.Message("Start"); }
			foreach (MonoBehaviour b in Running())
				if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) b.Message("Update");
			foreach (MonoBehaviour b in Live()) b.ResumeCoroutines();
			iTween.Tick();
			Input.EndFrame();
		}

		public static void Play(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frameTime); i++) Step();
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		}

		static List<MonoBehaviour> Running() { return Live().Where(b => b.enabled).ToList(); }

		static void Load()
		{
			foreach (GameObject g in objects.Where(g => g.inScene).ToList()) Object.Destroy(g);
			objects.Clear();
			Application.loadedLevel = pendingLevel;
			pendingLevel = -1;
			loading = true;
			try { Levels[Application.loadedLevel](); }
			finally { loading = false; }
			foreach (GameObject g in objects.ToList()) g.Wake();
		}
	}

	public static class Time
	{
		internal static float now;
		public static float time { get { return now; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape, Menu }

	public static class Input
	{
		public static Vector3 mousePosition;
		static bool[] buttons = new bool[3], lastButtons = new bool[3];
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return buttons[button] && !lastButtons[button]; }
		public static bool GetMouseButtonUp(int button) { return !buttons[button] && lastButtons[button]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		public static void SetMouseButton(int button, bool down) { buttons[button] = down; }
		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		internal static void EndFrame() { Array.Copy(buttons, lastButtons, buttons.Length); }
	}

	public enum SystemLanguage { English, Japanese }

	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index) { Player.pendingLevel = index; }
		public static AsyncOperation LoadLevelAsync(int index) { return new AsyncOperation { level = index }; }
	}

	public class AsyncOperation
	{
		internal int level;
		bool activate;
		public float progress { get { return activate ? 1f : 0.9f; } }
		/// <summary>
		/// Unity starts with this true and activates the scene once it has loaded; here it starts
		/// false and nothing loads until it is set true.
		/// </summary>
		public bool allowSceneActivation
		{
			get { return activate; }
			set { activate = value; if (value) Application.LoadLevel(level); }
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) ? (float)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		/// <summary>
		/// Values live only in memory for the run; Unity writes them to disk.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
