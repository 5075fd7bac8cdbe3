/*
 * Wraps PlayerPrefs in static helpers; every setter and delete calls PlayerPrefs.Save right after
 * the change, while reads go straight to PlayerPrefs.
 */
using UnityEngine;

namespace Garvevik
{
	/// <summary>
	/// Progress kept in PlayerPrefs; every change is written out at once.
	/// </summary>
	public static class SaveDataManager
	{
		public static string user_id {
			// An unset user_id reads as an empty string.
			get { return PlayerPrefs.GetString ("user_id", string.Empty); }
			set { PlayerPrefs.SetString ("user_id", value); PlayerPrefs.Save (); }
		}

		public static int GetInt (string key, int defaultValue) {
			return PlayerPrefs.GetInt (key, defaultValue);
		}

		public static void SetInt (string key, int value) {
			PlayerPrefs.SetInt (key, value);
			PlayerPrefs.Save ();
		}

		// A bool is kept as 1 or 0.
		public static bool GetBool (string key, bool defaultValue) {
			// The default is mapped to 1 or 0 first, so an unset key returns defaultValue; only a
			// stored 1 reads true, and a stored 2 reads false.
			return PlayerPrefs.GetInt (key, defaultValue ? 1 : 0) == 1;
		}

		public static void SetBool (string key, bool value) {
			SetInt (key, value ? 1 : 0);
		}

		public static void DeleteKey (string key) {
			PlayerPrefs.DeleteKey (key);
			PlayerPrefs.Save ();
		}

		public static void DeleteAll () {
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.Save ();
		}
	}
}
