// Part of the Unity engine stand-in: Social and the SocialPlatforms interfaces; the default platform fails sign-in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		void Authenticate (Action<bool> callback);
		bool authenticated { get; }
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportProgress (string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI ();
	}
}

namespace UnityEngine {

	public static class Social {
		internal static readonly ISocialPlatform local = new LocalPlatform();

		public static ISocialPlatform Active { get; set; } = local;
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			Active.ReportProgress(achievementID, progress, callback);
		}
		public static void ShowAchievementsUI () { Active.ShowAchievementsUI(); }

		// No service on this machine: sign-in fails, reports fail.
		class LocalPlatform : ISocialPlatform, ILocalUser {
			public ILocalUser localUser { get { return this; } }
			public bool authenticated { get { return false; } }
			/// <summary>
			/// Sign-in here always reports false through the callback, and authenticated stays
			/// false, unlike Unity's own local platform, which signs the local user in.
			/// </summary>
			public void Authenticate (Action<bool> callback) {
				Engine.Report("sign-in: failed");
				if (callback != null) callback(false);
			}
			public void ReportProgress (string achievementID, double progress, Action<bool> callback) {
				if (callback != null) callback(false);
			}
			public void ShowAchievementsUI () {}
		}
	}
}
