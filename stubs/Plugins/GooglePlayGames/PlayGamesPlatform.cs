// Stands in for the Google Play Games platform: a sign-in and achievements stand-in installed in Social.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform {
		// Setting: whether sign-in succeeds.
		public static bool SignInSucceeds = true;

		PlayGamesLocalUser user = new PlayGamesLocalUser();
		HashSet<string> unlocked = new HashSet<string>();

		public static PlayGamesPlatform Activate () {
			PlayGamesPlatform platform = new PlayGamesPlatform();
			Social.Active = platform;
			return platform;
		}

		public ILocalUser localUser {
			get { return user; }
		}

		// Play Games refuses reports while signed out; an achievement's toast shows on its first unlock only.
		public void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			bool ok = user.authenticated;
			if (ok && progress >= 100 && unlocked.Add(achievementID)) {
				Engine.Report("achievement: " + achievementID);
			}
			if (callback != null) callback(ok);
		}

		public void ShowAchievementsUI () {
			if (user.authenticated) Engine.Report("achievement: list shown");
		}
	}

	public class PlayGamesLocalUser : ILocalUser {
		bool signedIn;

		public bool authenticated {
			get { return signedIn; }
		}

		public void Authenticate (Action<bool> callback) {
			signedIn = PlayGamesPlatform.SignInSucceeds;
			Engine.Report(signedIn ? "sign-in: ok" : "sign-in: failed");
			if (callback != null) callback(signedIn);
		}
	}
}
