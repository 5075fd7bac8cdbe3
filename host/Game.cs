// host: the start that does the engine's part — booting the game and running the player's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Garvevik;
using GooglePlayGames;

public static class Game {

	public const string Help = "commands: wait S | click NAME | press NAME | release NAME | tap X Y | tap NAME | drag FROM TO | flick FROM TO (X Y or NAME each)"
		+ " | key Escape | pause | resume | move NAME X Y | turn NAME DEG | push NAME VX VY | show | save"
		+ " | signin ok|fail | server error CODE ALERT(0|1) MESSAGE... | server ok | platform iphone|android | help | quit"
		+ " (signin/server/platform before any other command apply from launch)";

	// A fresh launch: the engine emptied, the game's statics new, the scenes registered, then Title.
	public static void Boot (string prefsPath) {
		Engine.Reset ();
		FreshStatics ();
		Engine.Scenes.Clear ();
		Engine.Scenes ["Title"] = TitleScene.Make;
		Engine.Scenes ["StageSelect"] = StageSelectScene.Make;
		Engine.Scenes ["OP"] = StoryScenes.Opening;
		for (int i = 1; i <= 20; i++) {
			int stage = i;
			Engine.Scenes [stage.ToString ()] = () => StageScene.Make (stage);
		}
		Engine.Scenes ["ED"] = StoryScenes.Ending;
		Engine.Scenes ["KamTest"] = StoryScenes.KamTest;
		Engine.PlayerPrefsPath = prefsPath;
		// The miss label the stages load from Resources.
		Text miss = Build.Label ("MissLabel", null, 0, 0, "MISS", 400, 120);
		Engine.ResourceOverrides ["Prefabs/MissLabel"] = Build.Prefab (miss.gameObject);
		Engine.LoadFirst ("Title");
	}

	// The game's statics as the process first had them (a new empty list where one was made).
	static Dictionary<FieldInfo, object> firstStatics;

	// Statics start as a new process has them.
	static void FreshStatics () {
		if (firstStatics == null) {
			firstStatics = new Dictionary<FieldInfo, object> ();
			foreach (Type t in typeof (gameManager).Assembly.GetTypes ()) {
				if (t.IsGenericTypeDefinition || t.IsEnum || t.IsInterface || t.Name.Contains ("<")) {
					continue;
				}
				foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!f.IsLiteral && !f.IsInitOnly) {
						firstStatics [f] = f.GetValue (null);
					}
				}
			}
			return;
		}
		foreach (KeyValuePair<FieldInfo, object> kv in firstStatics) {
			object v = kv.Value;
			if (v != null && !v.GetType ().IsValueType && !(v is string)) {
				v = Activator.CreateInstance (v.GetType ());
			}
			kv.Key.SetValue (null, v);
		}
	}

	public static bool IsSetting (string line) {
		string word = Words (line) [0];
		return word == "signin" || word == "server" || word == "platform";
	}

	// The settings of the outside services, without a frame.
	public static bool Apply (string line) {
		string[] w = Words (line);
		if (w [0] == "signin" && w.Length == 2 && (w [1] == "ok" || w [1] == "fail")) {
			PlayGamesPlatform.SignInSucceeds = w [1] == "ok";
			return true;
		}
		if (w [0] == "platform" && w.Length == 2 && (w [1] == "iphone" || w [1] == "android")) {
			Engine.Platform = w [1] == "iphone" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android;
			return true;
		}
		if (w [0] == "server" && w.Length == 2 && w [1] == "ok") {
			ServerManager.Error = null;
			return true;
		}
		if (w [0] == "server" && w.Length >= 4 && w [1] == "error") {
			GarvevikWWWERROR error = new GarvevikWWWERROR ();
			error.result_code = w [2];
			error.show_alert = w [3] == "1";
			error.message = w.Length > 4 ? string.Join (" ", w, 4, w.Length - 4) : "error";
			error.url = ServerManager.BaseURL + "update";
			ServerManager.Error = error;
			return true;
		}
		Say ("usage: signin ok|fail | server error CODE ALERT(0|1) MESSAGE... | server ok | platform iphone|android");
		return false;
	}

	// Runs one command line; false on quit. Every command steps at least one frame.
	public static bool Command (string line) {
		string[] w = Words (line);
		if (w [0] == "") {
			return true;
		}
		switch (w [0]) {
		case "quit":
			return false;
		case "help":
			Say (Help);
			break;
		case "wait":
			Engine.Wait (Math.Max (Number (w, 1, 0.02f), 0.02f));
			return true;
		case "click":
			// Down, a frame, up (and the click), a frame.
			GameObject button = Ui (Rest (w, 1));
			if (button != null) {
				Engine.PointerDown (button);
				Engine.Step ();
				Button b = button.GetComponent<Button> ();
				if (b != null && (!b.interactable || !b.enabled || !button.activeInHierarchy)) {
					Say ("not clickable: " + button.name);
				}
				Engine.PointerUp (button);
			}
			break;
		case "press":
		case "release":
			// A held button may have gone meanwhile: the pointer is let go all the same.
			GameObject held = w [0] == "press" ? Ui (Rest (w, 1)) : Find (Rest (w, 1));
			if (held != null) {
				if (w [0] == "press") {
					Engine.PointerDown (held);
				} else {
					Engine.PointerUp (held);
				}
			}
			break;
		case "tap":
			Vector2 p;
			int next = 1;
			if (Point (w, ref next, out p)) {
				Engine.SetPointer (p, true);
				Engine.Step ();
				Engine.SetPointer (p, false);
			}
			break;
		case "drag":
		case "flick":
			Drag (w);
			return true;
		case "key":
			KeyCode key;
			if (w.Length > 1 && Enum.TryParse (w [1], true, out key)) {
				Engine.PressKey (key);
			} else {
				Say ("no such key: " + Rest (w, 1));
			}
			break;
		case "pause":
		case "resume":
			Engine.Pause (w [0] == "pause");
			break;
		case "move":
		case "turn":
		case "push":
			Physics (w);
			break;
		case "show":
			Show ();
			break;
		case "save":
			PlayerPrefs.Save ();
			if (Engine.PlayerPrefsPath != null && File.Exists (Engine.PlayerPrefsPath)) {
				Say ("prefs: " + Engine.PlayerPrefsPath);
				foreach (string pref in File.ReadAllLines (Engine.PlayerPrefsPath)) {
					Say (pref);
				}
			}
			break;
		case "signin":
		case "server":
		case "platform":
			Apply (line);
			break;
		default:
			Say ("unknown command: " + line.Trim ());
			break;
		}
		Engine.Step ();
		return true;
	}

	// The physics the engine would do: place, turn or push a body.
	static void Physics (string[] w) {
		if (w.Length < 3) {
			Say ("usage: " + w [0] + " NAME " + (w [0] == "turn" ? "DEG" : "X Y"));
			return;
		}
		bool turn = w [0] == "turn";
		int numbers = turn ? 1 : 2;
		string name = string.Join (" ", w, 1, w.Length - 1 - numbers);
		GameObject go = Find (name);
		if (go == null) {
			return;
		}
		float a = Number (w, w.Length - numbers, 0), b = turn ? 0 : Number (w, w.Length - 1, 0);
		if (w [0] == "move") {
			go.transform.position = new Vector3 (a, b, go.transform.position.z);
		} else if (turn) {
			go.transform.eulerAngles = new Vector3 (0, 0, a);
		} else {
			Rigidbody2D rb = go.GetComponent<Rigidbody2D> ();
			if (rb == null) {
				Say ("no body: " + go.name);
				return;
			}
			rb.velocity = new Vector2 (a, b);
		}
	}

	// Down at FROM, ten frames of moving, a few still frames over TO (following it if it is an object), up.
	static void Drag (string[] w) {
		int next = 1;
		Vector2 from, to;
		if (!Point (w, ref next, out from)) {
			Engine.Step ();
			return;
		}
		int toAt = next;
		if (!Point (w, ref next, out to)) {
			Engine.Step ();
			return;
		}
		// A drag rests over its end before letting go; a flick lets go while still moving.
		bool flick = w [0] == "flick";
		Engine.SetPointer (from, true);
		Engine.Step ();
		for (int i = 1; i <= (flick ? 4 : 15); i++) {
			int k = toAt;
			Point (w, ref k, out to);
			Engine.SetPointer (Vector2.Lerp (from, to, Math.Min (i / (flick ? 5f : 10f), 1f)), true);
			Engine.Step ();
		}
		Engine.SetPointer (to, false);
		Engine.Step ();
	}

	// What the player sees: the canvases' texts, buttons, panels and telling images; the map's scroll;
	// the stage's hero, camera, monsters and items.
	static void Show () {
		Say ("at: " + Application.loadedLevelName);
		foreach (GameObject go in Engine.SceneObjects) {
			if (!Visible (go)) {
				continue;
			}
			Button b = go.GetComponent<Button> ();
			Text t = go.GetComponent<Text> ();
			Image image = go.GetComponent<Image> ();
			if (b != null) {
				Say ("button: " + go.name + (!b.enabled ? " (disabled)" : b.interactable ? "" : " (not interactable)"));
			} else if (t != null && t.enabled && go.GetComponentInParent<Canvas> () != null) {
				Say ("text: " + go.name + " = " + t.text.Replace ("\n", " / ").TrimEnd (' ', '\u3000'));
			} else if (go.GetComponent<CanvasRenderer> () != null && (image == null || image.enabled)
					&& (go.name.EndsWith ("PopUp") || go.name.EndsWith ("Panel") || FullScreen (go, image))) {
				Say ("panel: " + go.name);
			} else if (image != null && image.enabled && (go.name.EndsWith ("(Clone)") || image.sprite != null && IsNumber (image.sprite.name)
					|| Scripted (go))) {
				Say ("image: " + go.transform.parent.name + "/" + go.name + (image.sprite != null && IsNumber (image.sprite.name) ? " = " + image.sprite.name : ""));
			}
		}
		int effects = 0;
		foreach (GameObject go in Engine.SceneObjects) {
			if (go.name.StartsWith ("TouchEffect")) {
				effects++;
			}
		}
		if (effects > 0) {
			Say ("touch effects: " + effects);
		}
		GameObject areas = GameObject.Find ("AreaBase");
		if (areas != null) {
			Say ("scroll: " + Where (areas.transform) + ", character " + Where (GameObject.Find ("Character").transform));
		}
		GameObject hero = GameObject.Find ("Hero");
		if (hero != null) {
			Say ("hero: " + Where (hero.transform));
			Say ("camera: " + Where (Camera.main.transform) + " size " + Camera.main.orthographicSize);
		}
		foreach (MonsterBehavior mb in UnityEngine.Object.FindObjectsOfType<MonsterBehavior> ()) {
			if (mb.GetType () != typeof (MonsterBehavior)) {
				Say ("monster: " + mb.name + (mb.death ? " dead " : " alive ") + Where (mb.transform));
			}
		}
		foreach (ColFlag item in UnityEngine.Object.FindObjectsOfType<ColFlag> ()) {
			Say ("item: " + item.name + " " + Where (item.transform) + (item.PutFlag ? "" : " (can't be put here)"));
		}
	}

	// Where a world object is, and where it is on the screen (for tap and drag).
	static string Where (Transform t) {
		string at = string.Format (CultureInfo.InvariantCulture, "at ({0:0.0}, {1:0.0}) turned {2:0}", t.position.x, t.position.y, t.eulerAngles.z);
		if (t is RectTransform || Camera.main == null || t == Camera.main.transform) {
			return at;
		}
		Vector3 s = Camera.main.WorldToScreenPoint (t.position);
		return at + string.Format (CultureInfo.InvariantCulture, ", on screen ({0:0} {1:0})", s.x, s.y);
	}

	// An object that one of the game's scripts drives.
	static bool Scripted (GameObject go) {
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour> ()) {
			if (mb.GetType ().Assembly == typeof (gameManager).Assembly) {
				return true;
			}
		}
		return false;
	}

	// A picture over the whole screen (a backdrop, a guard, a fade) that is not see-through.
	static bool FullScreen (GameObject go, Image image) {
		RectTransform rt = go.transform as RectTransform;
		return image != null && image.color.a > 0 && rt.sizeDelta.x >= Screen.width && rt.sizeDelta.y >= Screen.height;
	}

	// Shown: active and not scaled to nothing (a closed popup keeps its object but has no size).
	static bool Visible (GameObject go) {
		if (!go.activeInHierarchy) {
			return false;
		}
		Vector3 s = go.transform.lossyScale;
		return s.x != 0 && s.y != 0;
	}

	static GameObject Find (string name) {
		GameObject go = Engine.FindAny (name);
		if (go == null) {
			Say ("not found: " + name);
		}
		return go;
	}

	// A UI object the player can reach: found, active and shown.
	static GameObject Ui (string name) {
		GameObject go = Find (name);
		if (go == null) {
			return null;
		}
		if (!go.activeInHierarchy) {
			Say ("not active: " + name);
			return null;
		}
		if (!Visible (go)) {
			Say ("not shown: " + name);
			return null;
		}
		return go;
	}

	// A screen point from "X Y" or from an object's name (UI in screen pixels, world objects through the camera).
	static bool Point (string[] w, ref int i, out Vector2 p) {
		p = Vector2.zero;
		float x, y;
		if (i + 1 < w.Length && Parse (w [i], out x) && Parse (w [i + 1], out y)) {
			p = new Vector2 (x, y);
			i += 2;
			return true;
		}
		if (i >= w.Length) {
			Say ("usage: " + w [0] + (w [0] == "tap" ? " X Y | NAME" : " FROM TO"));
			return false;
		}
		GameObject go = Find (w [i++]);
		if (go == null) {
			return false;
		}
		if (go.transform is RectTransform || Camera.main == null) {
			p = go.transform.position;
		} else {
			p = Camera.main.WorldToScreenPoint (go.transform.position);
		}
		return true;
	}

	static bool Parse (string s, out float f) {
		return float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}

	static float Number (string[] w, int i, float fallback) {
		float f;
		return i < w.Length && Parse (w [i], out f) ? f : fallback;
	}

	// The number sprites (counts, stage digits) are named by their number.
	static bool IsNumber (string s) {
		int n;
		return int.TryParse (s, out n);
	}

	static string Rest (string[] w, int i) {
		return i < w.Length ? string.Join (" ", w, i, w.Length - i) : "";
	}

	static string[] Words (string line) {
		string[] w = line.Trim ().Split (new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		return w.Length == 0 ? new string[] { "" } : w;
	}

	static void Say (string line) {
		Engine.Output.WriteLine (line);
	}
}
