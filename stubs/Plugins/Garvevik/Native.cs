// Stands in for the device bridge's Native class: the native dialog is reported, the app version is fixed.
using UnityEngine;

namespace Garvevik {
	public static class Native {
		// Reports the dialog; with a target, its method is called as the dialog's close callback.
		public static void ShowDialog (string title, string text, GameObject callbackTarget, string callbackMethod) {
			Engine.Report("dialog: " + title + " | " + text);
			if (callbackTarget != null && !string.IsNullOrEmpty(callbackMethod)) {
				callbackTarget.SendMessage(callbackMethod);
			}
		}

		public static string GetAppVersion () {
			return "1.0.0";
		}
	}
}
