// The stage select jobs (unlocks, scrolling, choosing, unlock sequence, recording, hidden buttons), the opening, stage entry and stage parts.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageSelectJobsTests {

	static void ToStageSelect (params string[] prefs) {
		Play.Launch (prefs);
		Play.Do ("wait 0.6", "click GameStartBtn", "wait 1.2");
	}

	// Tap the stage, wait for the popup, enter and wait for the transition.
	static void Enter (int stage) {
		// Waits only 1.2 s after Enter, so the stage's entry pan is still running when this
		// returns, unlike Stage.Enter.
		Play.Do ("click Stg" + stage + "Btn", "wait 1", "click EnterBtn", "wait 1.2");
	}

	static void ClearStage2 () {
		// Knocking down stage 2's three monsters clears it, and 1.2 s brings up the result.
		Play.Do ("turn Square1 90", "turn Stick2 90", "turn Square3 90", "wait 1.2");
	}

	static bool Interactable (int stage) {
		return Play.Get<Button> ("Stg" + stage + "Btn").interactable;
	}

	static int Count (string name) {
		int n = 0;
		// Counts only active objects whose names match exactly, so inactive clones are left out.
		foreach (GameObject go in Engine.SceneObjects) {
			if (go.name == name && go.activeInHierarchy) {
				n++;
			}
		}
		return n;
	}

	static float AreaX () {
		// The scroll position: 0 at the first stages and -3000 at the far end, as the scrolling
		// test shows.
		return Play.Find ("AreaBase").transform.localPosition.x;
	}

	[Fact]
	public void StageSelectShowsSavedUnlocksAndCharacter () {
		Play.Launch (Play.Saved ("STAGE_RELEASE", 3), Play.Saved ("STAGE_NOW", 2));
		Play.Do ("wait 0.6", "click GameStartBtn", "wait 0.5");
		// Clearing the log after 0.5 s leaves the scene load and its music line next to each other
		// in the log.
		Play.Forget ();
		Play.Do ("wait 0.7");
		Assert.Contains ("scene: StageSelect\nmusic: bgm0", Play.Seen);
		Assert.True (Interactable (3));
		Assert.False (Interactable (4));
		// The arrow hint is hidden once any save exists.
		Assert.False (Play.Find ("StageSelectArrow").activeSelf);
		// The character stands on the button of STAGE_NOW.
		Assert.Equal (Play.Find ("Stg2Btn").transform.position, Play.Find ("Character").transform.position);
	}

	[Fact]
	public void WithoutASaveOnlyStageOneOpensWithTheArrow () {
		ToStageSelect ();
		Assert.True (Interactable (1));
		Assert.False (Interactable (2));
		Assert.True (Play.Find ("StageSelectArrow").activeSelf);
		Assert.Equal (Play.Find ("Stg1Btn").transform.position, Play.Find ("Character").transform.position);
		// A release of 21, which winning stage 20 saves, still leaves stage 20 selectable.
		ToStageSelect (Play.Saved ("STAGE_RELEASE", 21));
		Assert.True (Interactable (20));
	}

	[Fact]
	public void ArrowsAndDragsScrollClampedWithTheClouds () {
		ToStageSelect ();
		float start = AreaX ();
		Play.Do ("press SusumuBtn", "wait 0.5", "release SusumuBtn", "wait 0.5");
		float held = AreaX ();
		// Holding SusumuBtn for 0.5 s scrolls more than 300 to the left.
		Assert.True (held < start - 300);
		// Cloud1 trails the area at 0.3 of its offset from 300: a held position of -600 puts the
		// cloud at 120.
		Assert.Equal (300 + held * 0.3f, Play.Find ("Cloud1").transform.localPosition.x, 1);
		Play.Do ("drag 400 300 900 300");
		float dragged = AreaX ();
		Assert.True (dragged > held + 100);
		// An overlong drag right clamps at 0 and hides ModoruBtn at the left edge.
		Play.Do ("drag 100 300 1200 300", "wait 1");
		Assert.Equal (0f, AreaX ());
		Assert.False (Play.Find ("ModoruBtn").activeSelf);
		// Four long drags left clamp at -3000 and hide SusumuBtn.
		Play.Do ("drag 1200 300 100 300", "drag 1200 300 100 300", "drag 1200 300 100 300", "drag 1200 300 100 300", "wait 2");
		Assert.Equal (-3000f, AreaX ());
		Assert.False (Play.Find ("SusumuBtn").activeSelf);
	}

	[Fact]
	public void ChoosingAStageWalksThereShowsItsPopupAndEnters () {
		// Stage 12 is open, with coins 0 and 2 saved.
		ToStageSelect (Play.Saved ("STAGE_RELEASE", 12), Play.Saved ("STAGE_NOW", 10), Play.Saved ("SAVE_COIN12_0", 1),
			Play.Saved ("SAVE_COIN12_2", 1));
		Play.Do ("click Stg12Btn", "wait 1");
		// Within 1 s the character has walked to the chosen stage.
		Assert.Equal (Play.Find ("Stg12Btn").transform.position, Play.Find ("Character").transform.position);
		// The two digit sprites spell the stage: 12 gives a tens of "1" and a ones of "2".
		Assert.Equal ("1", Play.Get<Image> ("DigitTen").sprite.name);
		Assert.Equal ("2", Play.Get<Image> ("DigitOne").sprite.name);
		// Saved coins 0 and 2 show as coins, and the unsaved coin 1 shows grey.
		Assert.Equal (2, Count ("Coin(Clone)"));
		Assert.Equal (1, Count ("DisCoin(Clone)"));
		Play.Do ("click EnterBtn");
		// Enter saves STAGE_NOW at once, but the scene loads only after a delay.
		Assert.Equal (12, Play.Pref ("STAGE_NOW"));
		Assert.DoesNotContain ("scene: 12", Play.Seen);
		Play.Do ("wait 1.1");
		Assert.Contains ("scene: 12", Play.Seen);
	}

	[Fact]
	public void OnlySavedOnesShowAsCoinsAndCancelOrEscapeClose () {
		// Only a saved 1 counts: coin 0 holds 2 and shows grey, coin 1 holds 1 and shows as
		// collected.
		ToStageSelect (Play.Saved ("SAVE_COIN1_0", 2), Play.Saved ("SAVE_COIN1_1", 1));
		Play.Do ("click Stg1Btn", "wait 1", "click CancelBtn", "wait 0.4");
		Assert.False (Play.Find ("StagePopUpGuard").activeSelf);
		// Cancel hides the guard and scales the popup to 0.
		Assert.Equal (0f, Play.Find ("StageSelectPopUp").transform.localScale.x);
		Play.Do ("click Stg1Btn", "wait 1");
		Assert.Equal (1, Count ("Coin(Clone)"));
		Assert.Equal (2, Count ("DisCoin(Clone)"));
		// Escape closes the popup the same way Cancel does.
		Play.Do ("key Escape", "wait 0.4");
		Assert.False (Play.Find ("StagePopUpGuard").activeSelf);
		Play.Do ("click Stg1Btn", "wait 1");
		Assert.True (Play.Find ("StagePopUpGuard").activeSelf);
	}

	[Fact]
	public void NextAfterAFirstClearPlaysTheUnlockOnce () {
		// Stage 2 is the newest open stage, so clearing it is a first clear.
		ToStageSelect (Play.Saved ("STAGE_RELEASE", 2), Play.Saved ("STAGE_NOW", 2));
		Enter (2);
		ClearStage2 ();
		Play.Do ("click NextBtn", "wait 0.1");
		// Right after Next, stage 3 is still locked and TapGuard blocks input while the unlock
		// plays.
		Assert.False (Interactable (3));
		Assert.True (Play.Find ("TapGuard").activeSelf);
		Assert.Equal (0, Play.Pref ("STAGE_RELEASE_FIRST"));
		Play.Do ("wait 1");
		// About 1.1 s in, a stars effect is placed on stage 3's button.
		Assert.NotNull (Play.Find ("Stg3Btn/Stars(Clone)"));
		Play.Do ("wait 2");
		// By about 3.1 s stage 3 is open, and by 4.1 s the guard is lifted.
		Assert.True (Interactable (3));
		Play.Do ("wait 1");
		Assert.False (Play.Find ("TapGuard").activeSelf);
	}

	[Fact]
	public void NextAfterAReplayedClearUnlocksNothing () {
		ToStageSelect (Play.Saved ("STAGE_RELEASE", 3), Play.Saved ("STAGE_NOW", 2));
		Enter (2);
		ClearStage2 ();
		Play.Do ("click NextBtn", "wait 0.1");
		// On a replay Next unlocks nothing: stage 3 is already open, no guard appears and the
		// release stays at 3.
		Assert.True (Interactable (3));
		Assert.False (Play.Find ("TapGuard").activeSelf);
		Assert.Equal (3, Play.Pref ("STAGE_RELEASE"));
		// Just opening the stage select leaves a saved STAGE_RELEASE_FIRST of 1 unchanged.
		ToStageSelect (Play.Saved ("STAGE_RELEASE", 3), Play.Saved ("STAGE_NOW", 2), Play.Saved ("STAGE_RELEASE_FIRST", 1));
		Assert.True (Interactable (3));
		Assert.Equal (1, Play.Pref ("STAGE_RELEASE_FIRST"));
	}

	[Fact]
	public void RecordingStartsOnEntryAndAClearSharesIt () {
		ToStageSelect (Play.Saved ("STAGE_RELEASE", 2), Play.Saved ("STAGE_NOW", 2));
		// Recording is armed here but begins only with the EnterBtn click, before the scene loads.
		Play.Do ("click RecBtn", "click RecYesBtn", "wait 0.4");
		Play.Do ("click Stg2Btn", "wait 1", "click EnterBtn");
		Assert.Contains ("recording: started", Play.Seen);
		Play.Do ("wait 1.2");
		ClearStage2 ();
		// Recording is still running when the clear's 1.2 s wait ends.
		Assert.DoesNotContain ("recording: stopped", Play.Seen);
		Play.Do ("wait 2");
		// Within 2 more seconds the recording stops and its share view follows directly, naming
		// stage 2.
		Assert.Contains ("recording: stopped\nrecording: share view 魔王多米诺的推倒法 | 关卡  2通过了！！", Play.Seen);
	}

	[Fact]
	public void HiddenButtonsReleaseUpToTwentyAndDeleteAll () {
		ToStageSelect (Play.Saved ("STAGE_RELEASE", 19), Play.Saved ("Mute", 1));
		// These buttons are hidden in normal play and are turned on by hand here.
		Play.Find ("ReleaseBtn").SetActive (true);
		Play.Find ("SaveDataDeleteBtn").SetActive (true);
		// Each press raises the release by one and stops at 20: 19 becomes 20, then stays 20.
		Play.Do ("click ReleaseBtn");
		Assert.Equal (20, Play.Pref ("STAGE_RELEASE"));
		Play.Do ("click ReleaseBtn");
		Assert.Equal (20, Play.Pref ("STAGE_RELEASE"));
		// Deleting removes every pref, including Mute, which is not stage data.
		Play.Do ("click SaveDataDeleteBtn");
		Assert.False (PlayerPrefs.HasKey ("STAGE_RELEASE"));
		Assert.False (PlayerPrefs.HasKey ("Mute"));
	}

	[Fact]
	public void OpeningRisesFasterWhileHeldThenATapLoadsStageOne () {
		ToStageSelect ();
		Enter (1);
		// Entering stage 1 plays the OP scene first and saves STAGE_NOW as 1.
		Assert.Contains ("scene: OP", Play.Seen);
		Assert.Equal (1, Play.Pref ("STAGE_NOW"));
		Transform text = Play.Find ("OPText").transform;
		Play.Do ("wait 1");
		float y0 = text.localPosition.y;
		Play.Do ("wait 0.5");
		float slow = text.localPosition.y - y0;
		Assert.True (slow > 0);
		Play.Do ("press LongPush", "wait 0.5");
		// The held half second must rise more than twice the unheld one: a slow rise of 10 needs
		// more than 20 while held.
		Assert.True (text.localPosition.y - y0 - slow > 2 * slow);
		Play.Do ("release LongPush", "wait 6");
		Assert.True (Play.Get<Image> ("toStage1").enabled);
		// The tap plays se0 at once and loads stage 1 within a second. The "\n" keeps "scene: 10"
		// and the like from matching.
		Play.Do ("tap 640 120");
		Assert.Contains ("sound: se0", Play.Seen);
		Assert.DoesNotContain ("scene: 1\n", Play.Seen);
		Play.Do ("wait 1");
		Assert.Contains ("scene: 1\n", Play.Seen);
	}

	[Fact]
	public void StageEntryPansThenTalksAndARetryTalksAtOnce () {
		ToStageSelect (Play.Saved ("STAGE_RELEASE", 2), Play.Saved ("STAGE_NOW", 2), Play.Saved ("COIN2_0", 1));
		Enter (2);
		Assert.Contains ("music: bgm1", Play.Seen);
		// Entering the stage plays bgm1 and deletes the saved COIN2_0 key.
		Assert.False (PlayerPrefs.HasKey ("COIN2_0"));
		Transform camera = Camera.main.transform;
		Play.Do ("wait 2");
		// Two seconds in, the camera has panned past x 5 and no talk panel is open yet.
		Assert.True (camera.position.x > 5);
		Assert.False (Play.Find ("TutorialSPanel").activeSelf);
		Play.Do ("wait 4");
		// By 6 s the camera is back at 0 and the talk popup is at full scale.
		Assert.Equal (0f, camera.position.x);
		Assert.True (Play.Find ("TutorialSPanel").activeSelf);
		Assert.Equal (1f, Play.Find ("TalkPopUp").transform.localScale.x);
		ClearStage2 ();
		Play.Do ("click RetryBtn", "wait 0.1");
		// A retry opens the talk at once with no pan, and the camera stays at 0.
		Assert.True (Play.Find ("TutorialSPanel").activeSelf);
		Assert.Equal (1f, Play.Find ("TalkPopUp").transform.localScale.x);
		Play.Do ("wait 2");
		Assert.Equal (0f, Camera.main.transform.position.x);
	}

	[Fact]
	public void StagePartsSoundAndTheBorderLineTakesThingsAway () {
		ToStageSelect (Play.Saved ("STAGE_RELEASE", 10), Play.Saved ("STAGE_NOW", 10));
		Enter (10);
		Play.Forget ();
		// Everything is moved down to y -3 or -7 on stage 10.
		Play.Do ("move Flag 10 -3", "move Square1 10 -7", "move elevatorBody 12 -7");
		// The flag plays se45 and stops being kinematic.
		Assert.Contains ("sound: se45", Play.Seen);
		Assert.False (Play.Get<Rigidbody2D> ("Flag").isKinematic);
		// Square1 is switched off below the border line, but elevatorBody stays active.
		Assert.False (Play.Find ("Square1").activeSelf);
		Assert.True (Play.Find ("elevatorBody").activeSelf);
		ToStageSelect (Play.Saved ("STAGE_RELEASE", 17), Play.Saved ("STAGE_NOW", 17));
		Enter (17);
		Play.Forget ();
		// The woodBar is pushed and moved down, up and down again, yet each sound is counted only
		// once.
		Play.Do ("push woodBar 1 0", "move woodBar 16 3.5", "move woodBar 16 8", "move woodBar 16 3.5");
		Assert.Equal (1, Play.Seen.Split ("sound: se49").Length - 1);
		Assert.Equal (1, Play.Seen.Split ("sound: se1\n").Length - 1);
	}
}
