// The outside services: achievements, the game server and its dialog, ads; with their error paths.
using Garvevik;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Launches the game with saved prefs and a server behaviour set by Game.Apply. It then checks the
/// achievement:, url: and ad: lines in Play.Seen and which maintenance dialog buttons are active.
/// LaunchWithServer restores "server ok" in finally, even when the launch throws. Active tests
/// activeInHierarchy, so an object under a closed canvas counts as hidden.
/// </summary>
public class ServiceJobsTests {

	static bool Active (string name) {
		return Play.Find (name).activeInHierarchy;
	}

	// A launch with the server answering with an error (or none), the setting put back afterwards.
	static void LaunchWithServer (string setting, params string[] prefs) {
		Game.Apply (setting);
		try {
			Play.Launch (prefs);
			Play.Do ("wait 0.6");
		} finally {
			Game.Apply ("server ok");
		}
	}

	[Fact]
	public void ResumeReportsAchievementsAndAMissReportsEleven () {
		Play.Launch (Play.Saved ("STAGE_RELEASE", 10), Play.Saved ("STAGE_NOW", 7), Play.Saved ("Achievement_1", 1));
		Play.Do ("wait 0.6", "click GooglePlusBtn");
		Play.Forget ();
		Play.Do ("pause", "resume");
		// At release 10, signing in and resuming reports IDs 1, 3, 4 and 12, including 1, which
		// was already saved, but not 5 or 6.
		foreach (int id in new[] { 1, 3, 4, 12 }) {
			Assert.Contains ("achievement: ACHIEVEMENT_ID_" + id + "\n", Play.Seen);
		}
		Assert.DoesNotContain ("ACHIEVEMENT_ID_5", Play.Seen);
		Assert.DoesNotContain ("ACHIEVEMENT_ID_6", Play.Seen);
		// Achievement 11 is not reported at the stage start. It comes 3 s later, right after se41.
		Play.Do ("click GameStartBtn", "wait 1.2", "click Stg7Btn", "wait 1", "click EnterBtn", "wait 7.5",
			"drag ItemShortStick Square1", "wait 0.5", "click StageStartButton");
		Assert.DoesNotContain ("ACHIEVEMENT_ID_11", Play.Seen);
		Play.Do ("wait 3");
		Assert.Contains ("sound: se41\nachievement: ACHIEVEMENT_ID_11", Play.Seen);
	}

	[Fact]
	public void SignedOutReportsAreOnlySavedAndThresholdsAreStrict () {
		Play.Launch (Play.Saved ("STAGE_RELEASE", 5));
		Play.Do ("wait 0.6", "pause", "resume");
		// Signed out, nothing is reported, but Achievement_3 is saved as 1 and Achievement_12
		// stays 0 at release 5.
		Assert.DoesNotContain ("achievement:", Play.Seen);
		Assert.Equal (1, Play.Pref ("Achievement_3"));
		Assert.Equal (0, Play.Pref ("Achievement_12"));
		Play.Do ("click GooglePlusBtn");
		Play.Forget ();
		Play.Do ("pause", "resume");
		// After sign-in, the resume reports exactly the one saved ID.
		Assert.Equal ("achievement: ACHIEVEMENT_ID_3\n", Play.Seen);
	}

	[Fact]
	public void LaunchSignsUpAndTheLinksOpen () {
		Play.Launch ();
		Play.Do ("wait 0.6");
		// A launch with the server answering signs up and gets a non-empty user_id.
		Assert.NotEqual ("", SaveDataManager.user_id);
		Assert.False (Active ("MaintenanceCanvas"));
		Play.Do ("click ReviewBtn", "click CopyRightBtn", "click KiyakuBtn");
		Assert.Contains ("url: market://details?id=com.example.puzzleapp\n", Play.Seen);
		Assert.Contains ("url: " + ServerManager.BaseURL + "copyright\n", Play.Seen);
		Assert.Contains ("url: " + ServerManager.BaseURL + "kiyaku\n", Play.Seen);
	}

	[Fact]
	public void AnUpdateAlertAsksAndYesOpensItsPage () {
		// Code 800 with the alert on shows the message with Yes and No, without Modoru, and leaves
		// user_id empty. Yes opens the update page.
		LaunchWithServer ("server error 800 1 Please update");
		Assert.True (Active ("MaintenanceCanvas"));
		Assert.Equal ("Please update", Play.Get<Text> ("ResultMassage").text);
		Assert.True (Active ("MaintenanceYesBtn") && Active ("MaintenanceNoBtn"));
		Assert.False (Active ("MaintenanceModoruBtn"));
		Assert.Equal ("", SaveDataManager.user_id);
		Play.Do ("click MaintenanceYesBtn");
		Assert.Contains ("url: " + ServerManager.BaseURL + "update\n", Play.Seen);
	}

	[Fact]
	public void NoClosesTheAlertAndOtherCodesOfferNoButton () {
		// Code 802 also offers Yes, and No closes the canvas. Code 803 shows the canvas with no
		// button at all.
		LaunchWithServer ("server error 802 1 Maintenance");
		Assert.True (Active ("MaintenanceYesBtn"));
		Play.Do ("click MaintenanceNoBtn");
		Assert.False (Active ("MaintenanceCanvas"));
		LaunchWithServer ("server error 803 1 Maintenance");
		Assert.True (Active ("MaintenanceCanvas"));
		Assert.False (Active ("MaintenanceYesBtn") || Active ("MaintenanceNoBtn") || Active ("MaintenanceModoruBtn"));
	}

	[Fact]
	public void WithoutAlertModoruClosesAndJavaErrorsReadAsNoNetwork () {
		// With the alert off, a Java exception text shows the no-network message with only Modoru,
		// which closes the canvas.
		LaunchWithServer ("server error 500 0 java.net.UnknownHostException: host");
		Assert.Equal ("无法连接网络。", Play.Get<Text> ("ResultMassage").text.TrimEnd ());
		Assert.True (Active ("MaintenanceModoruBtn"));
		Assert.False (Active ("MaintenanceYesBtn") || Active ("MaintenanceNoBtn"));
		Play.Do ("click MaintenanceModoruBtn");
		Assert.False (Active ("MaintenanceCanvas"));
	}

	[Fact]
	public void AFailedSignUpIsRetriedOnResume () {
		// A plain error text is shown as is. Resuming with the server back to ok retries the
		// sign-up, sets the id and closes the canvas.
		LaunchWithServer ("server error 500 0 Timeout");
		Assert.Equal ("Timeout", Play.Get<Text> ("ResultMassage").text);
		Play.Do ("pause", "resume");
		Assert.NotEqual ("", SaveDataManager.user_id);
		Assert.False (Active ("MaintenanceCanvas"));
	}

	[Fact]
	public void ASavedIdIsOnlyCheckedAndKept () {
		// With an id already saved, even an 800 error shows no canvas, and the saved id is kept.
		LaunchWithServer ("server error 800 1 Maintenance", "user_id\ts\tu-42");
		Assert.False (Active ("MaintenanceCanvas"));
		Assert.Equal ("u-42", SaveDataManager.user_id);
		LaunchWithServer ("server ok", "user_id\ts\tu-42");
		Assert.Equal ("u-42", SaveDataManager.user_id);
	}

	[Fact]
	public void AdsShowPerSceneAndHideOnLeaving () {
		Play.Launch (Play.Saved ("STAGE_RELEASE", 2), Play.Saved ("STAGE_NOW", 2));
		Play.Do ("wait 0.6", "click GameStartBtn", "wait 1.2", "click Stg2Btn", "wait 1", "click EnterBtn", "wait 1.2");
		// Only the ad lines are kept, in order: the title banner, its hiding, an interstitial and
		// its hiding, then a relative banner in the stage.
		string ads = string.Join ("\n", System.Array.FindAll (Play.Seen.Split ('\n'), l => l.StartsWith ("ad: ")));
		Assert.Equal ("ad: banner\nad: banner hidden\nad: interstitial\nad: interstitial hidden\nad: banner (relative)", ads);
	}

	[Fact]
	public void OnlyAnIPhoneReportsTheConversionOnResume () {
		Play.Launch ();
		Play.Do ("pause", "resume");
		Assert.DoesNotContain ("ad: conversion", Play.Seen);
		// The conversion is reported only on an iPhone and only on resume, not on pause. finally
		// puts the platform back to android.
		try {
			Play.Do ("platform iphone", "pause");
			Assert.DoesNotContain ("ad: conversion", Play.Seen);
			Play.Do ("resume");
			Assert.Contains ("ad: conversion YOUR_CONVERSION_CODE YOUR_EVENT_CODE", Play.Seen);
		} finally {
			Play.Do ("platform android");
		}
	}
}
