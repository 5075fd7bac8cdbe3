// Part of the Unity engine stand-in: Time, Input, Screen, Application, Debug, PlayerPrefs, Resources, SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {

	// Fixed frames of 0.02 s unscaled.
	public static class Time {
		internal static double now, levelLoad;
		static float scale = 1f;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelLoad); } }
		public static int frameCount { get; internal set; }

		internal static void Advance () {
			deltaTime = 0.02f * scale;
			unscaledDeltaTime = 0.02f;
			now += 0.02 * scale;
		}

		internal static void Reset () {
			now = levelLoad = 0;
			scale = 1f;
			deltaTime = unscaledDeltaTime = 0f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId, tapCount;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	// One pointer, set by the host through Engine.SetPointer; it is also touch 0.
	public static class Input {
		internal static Vector2 hostPos;
		internal static bool hostPressed;
		internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static Vector2 pos, delta;
		static bool pressed, down, up;
		static Touch[] touchList = new Touch[0];

		public static bool multiTouchEnabled { get; set; } = true;

		internal static void NextFrame () {
			bool was = pressed;
			Vector2 old = pos;
			pressed = hostPressed;
			pos = hostPos;
			down = pressed && !was;
			up = !pressed && was;
			delta = down ? Vector2.zero : pos - old;
			if (pressed || up) {
				Touch t = new Touch { position = pos, deltaPosition = delta, deltaTime = 0.02f, tapCount = 1 };
				t.phase = down ? TouchPhase.Began : (up ? TouchPhase.Ended : (delta != Vector2.zero ? TouchPhase.Moved : TouchPhase.Stationary));
				touchList = new Touch[] { t };
			} else touchList = new Touch[0];
			keysDown = new HashSet<KeyCode>(pendingKeys);
			pendingKeys.Clear();
		}

		internal static void Reset () {
			hostPos = pos = delta = Vector2.zero;
			hostPressed = pressed = down = up = false;
			pendingKeys.Clear();
			keysDown.Clear();
			touchList = new Touch[0];
			multiTouchEnabled = true;
		}

		public static Vector3 mousePosition { get { return pos; } }
		/// <summary>
		/// Only button 0 is ever pressed in this stub, while Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButton (int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static Touch GetTouch (int index) { return touchList[index]; }
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains(key); }

		// "Mouse X"/"Mouse Y": pointer delta * 0.1; there is no scroll wheel.
		public static float GetAxis (string axisName) {
			switch (axisName) {
			case "Mouse X": return delta.x * 0.1f;
			case "Mouse Y": return delta.y * 0.1f;
			}
			// An unknown axis name gives 0 in this stub, whereas Unity throws an ArgumentException
			// for an axis that is not set up.
			return 0f;
		}
	}

	public static class Screen {
		/// <summary>
		/// A fixed 1280 by 720 is reported whatever the window, unlike Unity, which gives the
		/// actual screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public static class Application {
		public static RuntimePlatform platform { get { return Engine.Platform; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }

		// Happens at the start of the next frame.
		public static void LoadLevel (string name) { Engine.LoadLevel(name); }
		/// <summary>
		/// Records the URL through Engine.Report in place of opening it, as Unity does.
		/// </summary>
		public static void OpenURL (string url) { Engine.Report("url: " + url); }
		/// <summary>
		/// Saves the prefs and reports, but the process keeps running, unlike Unity's Quit in a
		/// built player.
		/// </summary>
		public static void Quit () {
			if (Engine.Quitted) return;
			Engine.Quitted = true;
			PlayerPrefs.Save();
			Engine.Report("quit");
		}
	}

	// The log goes to Console.Error, not to the player's output.
	public static class Debug {
		public static void Log (object message) { Write(message); }
		public static void LogError (object message) { Write(message); }
		static void Write (object message) { Console.Error.WriteLine(message == null ? "Null" : message.ToString()); }
	}

	// In memory; the file (Engine.PlayerPrefsPath) holds one "key<TAB>type<TAB>value" a line, type i or s.
	public static class PlayerPrefs {
		static SortedDictionary<string, object> data = new SortedDictionary<string, object>(StringComparer.Ordinal);
		internal static string path;

		public static int GetInt (string key, int defaultValue = 0) { object v; return data.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { object v; return data.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt (string key, int value) { data[key] = value; }
		public static void SetString (string key, string value) { data[key] = value ?? ""; }
		public static bool HasKey (string key) { return data.ContainsKey(key); }
		public static void DeleteKey (string key) { data.Remove(key); }
		public static void DeleteAll () { data.Clear(); }

		public static void Save () {
			if (path == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in data) {
				string type = kv.Value is int ? "i" : "s";
				string value = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(value)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(path, sb.ToString());
		}

		// Setting the path loads that file (when it exists) in place of what is in memory.
		internal static void SetPath (string p) {
			path = p;
			data.Clear();
			if (p == null || !File.Exists(p)) return;
			foreach (string line in File.ReadAllLines(p)) {
				string[] f = line.Split('\t');
				if (f.Length != 3) continue;
				string key = Unescape(f[0]), value = Unescape(f[2]);
				if (f[1] == "i") data[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else data[key] = value;
			}
		}

		internal static void Reset () { path = null; data.Clear(); }

		static string Escape (string s) {
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}
		static string Unescape (string s) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				} else sb.Append(c);
			}
			return sb.ToString();
		}
	}

	// Missing art: Engine.ResourceOverrides first, else a blank placeholder named as Unity names assets
	// (the path's last part: "Textures/Zukan/7" gives "7"), the same object on every load.
	public static class Resources {
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load (string path) {
			Object o;
			if (Engine.ResourceOverrides.TryGetValue(path, out o) && o) return o;
			return Load<GameObject>(path);
		}

		/// <summary>
		/// A missing asset never gives null in this stub, unlike Unity's Resources.Load, which
		/// returns null.
		/// </summary>
		public static T Load<T> (string path) where T : Object {
			Object o;
			if (Engine.ResourceOverrides.TryGetValue(path, out o) && o is T && o) return (T)o;
			string key = typeof(T).FullName + ":" + path;
			if (!cache.TryGetValue(key, out o) || !o) {
				o = Placeholder(typeof(T), path);
				cache[key] = o;
			}
			return (T)o;
		}

		// GameObjects are prefabs (outside the scene) with a SpriteRenderer.
		static Object Placeholder (Type t, string path) {
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (t == typeof(Object) || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) {
				GameObject g = new GameObject(name, false);
				g.AddComponent<SpriteRenderer>();
				if (typeof(Component).IsAssignableFrom(t)) return g.GetComponent(t) ?? g.AddComponent(t);
				return g;
			}
			Object a = (Object)Activator.CreateInstance(t, true);
			a.name = name;
			return a;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene (string sceneName) { Application.LoadLevel(sceneName); }
	}
}
