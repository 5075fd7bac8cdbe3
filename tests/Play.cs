// Test helpers: a fresh launch of the game through the host, the player's commands, and what was seen.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Play {

	static StringWriter seen;

	// A fresh launch at Title; each prefs line ("KEY<TAB>i<TAB>VALUE") is save data kept from before.
	public static void Launch (params string[] prefs) {
		string path = Path.GetTempFileName ();
		File.WriteAllLines (path, prefs);
		seen = new StringWriter ();
		Engine.Output = seen;
		Game.Boot (path);
	}

	// The player's commands, one after another, as typed into the start.
	public static void Do (params string[] commands) {
		foreach (string command in commands) {
			Game.Command (command);
		}
	}

	// Every line the player has seen or heard since the launch or the last Forget.
	public static string Seen {
		get { return seen.ToString (); }
	}

	public static void Forget () {
		seen.GetStringBuilder ().Clear ();
	}

	public static GameObject Find (string nameOrPath) {
		return Engine.FindAny (nameOrPath);
	}

	public static T Get<T> (string nameOrPath) where T : Component {
		return Find (nameOrPath).GetComponent<T> ();
	}

	public static int Pref (string key) {
		return PlayerPrefs.GetInt (key, 0);
	}

	public static string Saved (string key, int value) {
		return key + "\ti\t" + value;
	}
}
