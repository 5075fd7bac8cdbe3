// Stands in for the Lobi screen recording and sharing service: recording state kept, what the player sees reported.
using UnityEngine;

namespace Garvevik {
	public static class LobiManager {
		public static bool IsRecording;

		public static bool IsEnabled () {
			return true;
		}

		public static void Rec () {
			IsRecording = true;
			Engine.Report("recording: started");
		}

		public static void Stop () {
			if (!IsRecording) return;
			IsRecording = false;
			Engine.Report("recording: stopped");
		}

		public static void ShowView (string title, string text, int score, string url, string hashtags) {
			Engine.Report("recording: share view " + title + " | " + text);
		}
	}
}
