// Stands in for the game server's client: it answers in process as the server would.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Garvevik {
	public static class ServerManager {
		// The server's address; DOMINO_SERVER_URL or this machine.
		public static string BaseURL = DefaultURL();
		// When set, every call answers onError with it.
		public static GarvevikWWWERROR Error;

		static string DefaultURL () {
			string url = Environment.GetEnvironmentVariable("DOMINO_SERVER_URL");
			if (string.IsNullOrEmpty(url)) return "http://127.0.0.1:8080/";
			return url.EndsWith("/") ? url : url + "/";
		}

		// A new user: result_code "0" and a fresh user_id.
		public static void SignUp (Action<IDictionary> onSuccess, Action<GarvevikWWWERROR> onError) {
			Dictionary<string, object> reply = new Dictionary<string, object>();
			reply["result_code"] = "0";
			reply["user_id"] = Guid.NewGuid().ToString();
			Answer(reply, onSuccess, onError);
		}

		public static void StatusCheck (Action<IDictionary> onSuccess, Action<GarvevikWWWERROR> onError) {
			Dictionary<string, object> reply = new Dictionary<string, object>();
			reply["result_code"] = "0";
			Answer(reply, onSuccess, onError);
		}

		static void Answer (IDictionary reply, Action<IDictionary> onSuccess, Action<GarvevikWWWERROR> onError) {
			if (Error != null) {
				if (onError != null) onError(Error);
			} else if (onSuccess != null) {
				onSuccess(reply);
			}
		}

		public static string GetCopyRightURL () {
			return BaseURL + "copyright";
		}

		public static string GetKiyakuURL () {
			return BaseURL + "kiyaku";
		}
	}
}
