// A plain stand-in for Unity's engine, not Unity itself: time, input, prefs and the other statics
// that the game's scripts call, and Host, which does the Unity player's part: scenes and frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// The Unity player: the loaded scene's objects, a builder for each scene, and the frame loop.
	/// </summary>
	public static class Host {
		public const float Step = 1 / 60f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool quit;
		internal static string nextLevel;
		internal static readonly List<Object> destroyed = new List<Object>();
		internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

		public static void Load(string name) {
			if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("No scene is named " + name);
			objects.Clear();
			invokes.Clear();
			destroyed.Clear();
			nextLevel = null;
			Time.timeSinceLevelLoad = 0;
			Application.loadedLevelName = name;
			build();
		}

		/// <summary>
		/// Runs one frame and tells whether it ended by loading a level.
		/// </summary>
		public static bool Frame() {
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			var scene = objects.ToArray();
			foreach (var behaviour in Running(scene)) {
				if (behaviour.started) continue;
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach (var behaviour in Running(scene)) if (behaviour.started) behaviour.Call("Update");
			foreach (var behaviour in Running(scene)) if (behaviour.started) behaviour.Call("OnGUI");
			foreach (var due in invokes.Where(i => i.time <= Time.time).ToArray()) {
				invokes.Remove(due);
				due.behaviour.Call(due.method);
			}
			foreach (var obj in destroyed.OfType<GameObject>()) obj.Remove();
			destroyed.Clear();
			Input.down.Clear();
			Input.touches = new Touch[0];
			if (nextLevel == null) return false;
			Load(nextLevel);
			return true;
		}

		/// <summary>
		/// Runs frames for that many seconds, at least one, and one more after a level loads.
		/// </summary>
		public static void Run(float seconds) {
			bool loaded;
			float run = 0;
			do {
				loaded = Frame();
				run += Step;
			} while ((run < seconds || loaded) && !quit);
		}

		private static IEnumerable<MonoBehaviour> Running(GameObject[] scene) =>
			scene.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.gameObject.activeInHierarchy && b.enabled);
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1, timeSinceLevelLoad;
	}

	public enum KeyCode { Escape, LeftArrow, RightArrow, UpArrow }
	public enum TouchPhase { Began }

	public struct Touch {
		public TouchPhase phase;
	}

	/// <summary>
	/// The host sets the input before a frame: the keys that went down in it, the keys held, the touches
	/// and the tilt. Keys down and touches last one frame.
	/// </summary>
	public static class Input {
		public static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKey(KeyCode key) => down.Contains(key) || held.Contains(key);
		public static bool anyKey => down.Count + held.Count > 0;
		public static int touchCount => touches.Length;
	}

	public static class SystemInfo {
		public static bool supportsAccelerometer;
	}

	public static class Application {
		public static string loadedLevelName;

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Host.nextLevel = name; }
		public static void Quit() { Host.quit = true; }
		public static void OpenURL(string url) { Console.WriteLine("Opens " + url); }
	}

	/// <summary>
	/// Kept in memory for the run. A missing key reads 0, 0 and "".
	/// </summary>
	public static class PlayerPrefs {
		private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		private static T Get<T>(string key, T missing) => prefs.TryGetValue(key, out var value) && value is T found ? found : missing;
		public static int GetInt(string key) => Get(key, 0);
		public static float GetFloat(string key) => Get(key, 0f);
		public static string GetString(string key) => Get(key, "");
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Random {
		private static readonly System.Random source = new System.Random();
		public static float value => (float) source.NextDouble();
		public static int Range(int min, int max) => source.Next(min, max);
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Pow(float f, float p) => MathF.Pow(f, p);
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
