// The stage jobs played through the host's scenes: tutorial, items, start, outcome, coins, retry, menu, ending, sounds.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Into a stage the way a player gets there, and the few moves every run needs.
static class Stage {

	/// <summary>
	/// Default saves for Stage.Enter. A STAGE_RELEASE of 20 leaves every stage up to 20 selectable:
	/// the stage select tests show a release of 3 opening stage 3 but not stage 4.
	/// </summary>
	public static readonly string[] AllOpen = { Play.Saved ("STAGE_RELEASE", 20), Play.Saved ("STAGE_NOW", 9) };

	// Through Title and the stage select into stage n (6 to 20), past its opening camera pass.
	public static void Enter (int n, params string[] prefs) {
		// Any prefs passed replace AllOpen entirely, so a caller that passes its own must open
		// stage n itself, as the callers here do with STAGE_RELEASE 20 or 7.
		Play.Launch (prefs.Length > 0 ? prefs : AllOpen);
		// The closing 7.5 s wait outlasts the entry pan, which the stage select tests find
		// finished after 6 s, so callers start with the camera at rest and the start button in
		// reach.
		Play.Do ("wait 0.6", "click GameStartBtn", "wait 1.5", "click Stg" + n + "Btn", "wait 3", "click EnterBtn", "wait 7.5");
	}

	// A new game through the opening into stage 1, arriving while the first tutorial line types.
	public static void One () {
		// With no prefs only stage 1 is open, which is the only stage the tutorial assertions
		// below expect.
		Play.Launch ();
		// Holding OPText for 2.5 s speeds the opening scroll, and the tap then loads stage 1. The
		// 7 s wait lands while the first tutorial line is still typing, which the tutorial test
		// depends on.
		Play.Do ("wait 0.6", "click GameStartBtn", "wait 1.5", "click Stg1Btn", "wait 1", "click EnterBtn", "wait 1.5",
			"press OPText", "wait 2.5", "release OPText", "tap 640 360", "wait 7");
	}

	// Taps the tutorial through: the first tap completes the line, each next one moves on.
	public static void Read () {
		// Assumes the first line is still typing, as One leaves it. The first two taps complete it
		// and move on, and each 3 s wait lets the next line type out before the following tap. The
		// tutorial test runs the same taps and ends with the panel closed and start enabled.
		Play.Do ("tap 640 360", "tap 640 360", "wait 3", "tap 640 360", "wait 3", "tap 640 360");
	}

	// A stick on the monster, then the start button.
	public static void Start (string on = "Square1") {
		// Needs a bag that still holds a short stick and an object named by on. The 0.5 s wait
		// lets the stick snap before start is pressed.
		Play.Do ("drag ItemShortStick " + on, "wait 0.5", "click StageStartButton", "wait 0.3");
	}

	public static MonsterBehavior Monster (string name) {
		return Play.Get<MonsterBehavior> (name);
	}

	// Active and not scaled to nothing, as the host's show counts it.
	public static bool Shown (string name) {
		// Counts as hidden either when inactive or when scale is zero on either axis, because
		// popups here close by scaling to 0 while staying active.
		GameObject go = Play.Find (name);
		return go != null && go.activeInHierarchy && go.transform.lossyScale.x != 0 && go.transform.lossyScale.y != 0;
	}
}

public class StageJobsTests {

	[Fact]
	public void TutorialTypesCompletesAdvancesThenHandsOver () {
		// One arrives mid-typing, so the full first line must not be on screen yet.
		Stage.One ();
		Text line = Play.Get<Text> ("TutorialText");
		Button start = Play.Get<Button> ("StageStartButton");
		string first = "Knock every domino monster over to clear the stage.";
		Assert.DoesNotContain (first, line.text);
		// A tap while a line is typing shows the whole line at once instead of moving on.
		Play.Do ("tap 640 360");
		Assert.StartsWith (first, line.text);
		// The next tap moves on, and 3 s lets the second line type.
		Play.Do ("tap 640 360", "wait 3");
		Assert.StartsWith ("Drag a stick out of the bag", line.text);
		// While the tutorial is open, both the start button and camera control stay off.
		Assert.False (start.interactable);
		Assert.False (Camera.main.GetComponent<cameraControl> ().enabled);
		// Two more taps end the tutorial, which hands control over: the arrow appears and start
		// and the camera come back on.
		Play.Do ("tap 640 360", "wait 3", "tap 640 360");
		Assert.False (Play.Find ("TutorialSPanel").activeSelf);
		Assert.True (Play.Find ("Arrow").activeSelf);
		Assert.True (start.interactable);
		Assert.True (Camera.main.GetComponent<cameraControl> ().enabled);
	}

	[Fact]
	public void ABagStickCountsDownSnapsOnAndEnablesStart () {
		Stage.Enter (7);
		Button start = Play.Get<Button> ("StageStartButton");
		// Start stays off until an item is placed.
		Assert.False (start.interactable);
		Play.Do ("drag ItemShortStick Square1", "wait 0.5");
		// The bag count sprite drops from 2 to "1"; the retry test sees it back at "2" after a
		// reload.
		Assert.Equal ("1", Play.Get<Image> ("StickBtn/Image").sprite.name);
		Vector3 at = Play.Find ("ShortStick(Clone)").transform.position;
		// Dropped over Square1, the stick snaps to (8, 2.75), checked to two decimal places.
		Assert.Equal (8f, at.x, 2);
		Assert.Equal (2.75f, at.y, 2);
		Assert.True (start.interactable);
		// Moving a placed item leaves the camera where it is.
		float x = Camera.main.transform.position.x;
		// Drags the placed stick to screen point (300, 400).
		Play.Do ("drag ShortStick(Clone) 300 400", "wait 0.5");
		Assert.Equal (x, Camera.main.transform.position.x);
	}

	[Fact]
	public void StartingSavesThePlayAndTurnsItemsToBodies () {
		Stage.Enter (7);
		// One stick goes on Stick3 here and Start puts a second on Square1, so two items are
		// placed.
		Play.Do ("drag ItemShortStick Stick3", "wait 0.5");
		Stage.Start ();
		// Each press of start adds one to this saved play count; the hint popup reads the same
		// kind of count.
		Assert.Equal (1, Play.Pref ("PLAY_NUM_7"));
		foreach (StickActive item in Object.FindObjectsOfType<StickActive> ()) {
			Rigidbody2D body = item.GetComponent<Rigidbody2D> ();
			// Every placed stick becomes a free body once play starts: not kinematic, free to
			// rotate, gravity scale 4.
			Assert.False (body.isKinematic || body.freezeRotation);
			Assert.Equal (4f, body.gravityScale);
		}
		// The static list holds one entry per placed item, 2 here.
		Assert.Equal (2, gameManager.ItemsInfo.Count);
		// Starting zooms out to an orthographic size of 10, pans past x 10, shows the reset button
		// and sets the hero moving right.
		Assert.Equal (10f, Camera.main.orthographicSize);
		Assert.True (Camera.main.transform.position.x > 10);
		Assert.True (Stage.Shown ("ResetButton"));
		Assert.True (Play.Find ("Hero").transform.position.x > 0.5f);
	}

	[Fact]
	public void AFirstMissShowsItsPanelThenAClearSavesAndUnlocks () {
		Stage.One ();
		Stage.Read ();
		// Start is pressed without knocking anything over, so a miss follows within 3 s. The show
		// step writes what is on screen into Play.Seen for the checks below.
		Play.Do ("drag ItemShortStick Square1", "click StageStartButton", "wait 3", "show");
		Assert.Contains ("text: MissLabel(Clone) = MISS", Play.Seen);
		Assert.Contains ("sound: se41", Play.Seen);
		Assert.True (Stage.Shown ("TutorialMissPanel"));
		// The first miss sets these two prefs to 1 and shows the miss panel in place of the result
		// popup.
		Assert.Equal (1, Play.Pref ("ExperiencedMiss"));
		Assert.Equal (1, Play.Pref ("Achievement_11"));
		Assert.False (Stage.Shown ("ResultPopUp"));
		Play.Do ("click ResetButton", "wait 0.5");
		// A reset plays the tutorial again, so it must be read before Start can be used.
		Stage.Read ();
		Stage.Start ();
		// Turning the three monsters 90 degrees knocks them all down, which clears the stage and
		// raises a fresh save's STAGE_RELEASE to 2.
		Play.Do ("turn Square1 90", "turn Square2 90", "turn Stick3 90", "wait 1.5");
		Assert.True (Stage.Shown ("ResultPopUp"));
		Assert.True (Stage.Shown ("NextBtn") && Stage.Shown ("RetryBtn"));
		Assert.False (Stage.Shown ("TutorialMissPanel"));
		Assert.Equal (2, Play.Pref ("STAGE_RELEASE"));
	}

	[Fact]
	public void ACoinHitIsKeptOnAClearAndShownInThePopup () {
		// Opens exactly up to stage 7, with STAGE_NOW on it.
		Stage.Enter (7, Play.Saved ("STAGE_RELEASE", 7), Play.Saved ("STAGE_NOW", 7));
		Stage.Start ();
		// Moving the placed stick to (10, 5) makes it hit coin 0 before the monsters fall.
		Play.Do ("move ShortStick(Clone) 10 5", "turn Square1 90", "turn wheelGear2 180", "turn Stick3 90", "wait 1.5");
		Assert.Contains ("sound: se26", Play.Seen);
		// Only the coin that was hit is saved: index 0 becomes 1, index 1 stays 0.
		Assert.Equal (1, Play.Pref ("SAVE_COIN7_0"));
		Assert.Equal (0, Play.Pref ("SAVE_COIN7_1"));
		Play.Do ("click NextBtn", "wait 6", "click Stg7Btn", "wait 1");
		// Clears the log so the show step reports only the stage 7 popup.
		Play.Forget ();
		Play.Do ("show");
		Assert.Contains ("image: StageSelectPopUp/Coin(Clone)", Play.Seen);
		// Split gives n + 1 pieces for n matches, so a result of 2 means two grey coins beside the
		// one collected.
		Assert.Equal (2, Play.Seen.Split ("DisCoin(Clone)").Length - 1);
	}

	[Fact]
	public void ARetryReloadsAtOnceWithBlinkingGhostsOfTheLastItems () {
		Stage.Enter (7);
		Stage.Start ();
		Vector3 placed = Play.Find ("ShortStick(Clone)").transform.position;
		// Clearing the log ensures "scene: 7" can only come from the reset.
		Play.Forget ();
		Play.Do ("click ResetButton", "wait 0.1");
		Assert.Contains ("scene: 7", Play.Seen);
		// No opening pan runs on a retry.
		Assert.False (CameraMove.OpeningFrag);
		GameObject ghost = Play.Find ("StickIllusion(Clone)");
		Assert.NotNull (ghost);
		// The ghost stands where the stick was placed before the reset.
		Assert.Equal (placed.x, ghost.transform.position.x, 2);
		Assert.Equal (placed.y, ghost.transform.position.y, 2);
		bool shown = ghost.GetComponent<SpriteRenderer> ().enabled;
		Play.Do ("wait 0.5");
		// The renderer has flipped within 0.5 s, which is the blinking.
		Assert.NotEqual (shown, ghost.GetComponent<SpriteRenderer> ().enabled);
		// The bag is refilled to its full 2.
		Assert.Equal ("2", Play.Get<Image> ("StickBtn/Image").sprite.name);
	}

	[Fact]
	public void TheMenuOpensTheHintWithCountsAndBadgesAndTheWayBack () {
		// A saved badge pref of 1 lights the menu badge on entry.
		Stage.Enter (7, Play.Saved ("STAGE_RELEASE", 20), Play.Saved ("STAGE_NOW", 9), Play.Saved ("HINT_BADGE_7", 1));
		Assert.True (Play.Get<Image> ("MenuBadge").enabled);
		Play.Do ("click MenuBtn", "wait 0.6");
		Assert.True (Stage.Shown ("MenuPopUp"));
		// An open menu pauses the game with a time scale of 0.
		Assert.Equal (0f, Time.timeScale);
		Play.Do ("click HintBtn", "wait 0.6");
		Assert.True (Stage.Shown ("HintPopUp"));
		// No start has been pressed yet, so both counts read 0 against their totals of 5 and 15.
		Assert.Equal ("0/5", Play.Get<Text> ("PlayNum1").text);
		Assert.Equal ("0/15", Play.Get<Text> ("PlayNum3").text);
		Assert.True (Play.Find ("Blind1").activeSelf);
		// Opening the hint clears both the badge and its saved pref.
		Assert.False (Play.Get<Image> ("MenuBadge").enabled);
		Assert.Equal (0, Play.Pref ("HINT_BADGE_7"));
		Play.Do ("click HintCloseBtn", "wait 0.5", "click TitleBackBtn", "wait 0.6");
		Assert.False (Stage.Shown ("HintPopUp"));
		Assert.True (Stage.Shown ("TitleBackPopUp"));
		Play.Forget ();
		Play.Do ("click TitleBackYesBtn", "wait 0.1");
		Assert.Contains ("scene: StageSelect", Play.Seen);
		// Leaving for the stage select restores the time scale to 1.
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void WinningTheLastStageLeadsToTheEndingAndBackToTitle () {
		Stage.Enter (20);
		Stage.Start ();
		// After the two turns, lastShooting(Clone) exists only after the 3 s wait; moving it to
		// (20, 4.75) finishes the clear.
		Play.Do ("turn Square1 90", "turn Stick2 90", "wait 3", "move lastShooting(Clone) 20 4.75", "wait 6.5");
		Assert.True (Stage.Shown ("ResultPopUp"));
		// Winning stage 20 saves a release of 21, one past the last stage.
		Assert.Equal (21, Play.Pref ("STAGE_RELEASE"));
		Assert.Equal (0, Play.Pref ("STAGE_RELEASE_FIRST"));
		Play.Forget ();
		// On the last stage, Next leads to the ED scene rather than the stage select.
		Play.Do ("click NextBtn", "wait 1");
		Assert.Contains ("scene: ED", Play.Seen);
		Text line = Play.Get<Text> ("EDDescription");
		string said = line.text;
		Play.Do ("click PopUpTap");
		// Each tap on PopUpTap moves the ending text on.
		Assert.NotEqual (said, line.text);
		Play.Do ("click PopUpTap", "click PopUpTap", "click PopUpTap", "click PopUpTap", "click PopUpTap", "wait 5");
		// After five more taps and 5 s the black fade is opaque, checked to one decimal place.
		Assert.Equal (1f, Play.Get<Image> ("FadeBlk").color.a, 1);
		Play.Do ("click PopUpTap", "wait 10");
		Assert.True (Play.Get<Image> ("ED").enabled);
		// One more tap and 10 s show the ED image, but Title does not load until the tap after
		// that.
		Assert.DoesNotContain ("scene: Title", Play.Seen);
		Play.Do ("click PopUpTap", "wait 0.1");
		Assert.Contains ("scene: Title", Play.Seen);
		Play.Do ("wait 0.6", "click GooglePlusBtn", "pause", "resume");
		// The trailing newline matches only that whole ID line. The check proves the achievement
		// is reported once across the button press and a pause and resume.
		Assert.Equal (1, Play.Seen.Split ("achievement: ACHIEVEMENT_ID_6\n").Length - 1);
	}

	[Fact]
	public void ButtonsEventsAndRisingHitsSoundUnlessMuted () {
		// Runs twice, first unmuted and then muted, each time entering stage 12 again.
		foreach (int mute in new int[] { 0, 1 }) {
			Stage.Enter (12, Play.Saved ("STAGE_RELEASE", 20), Play.Saved ("STAGE_NOW", 9), Play.Saved ("Mute", mute));
			if (mute == 0) {
				// Only the unmuted run clears the log, so its order check starts from the stage.
				Play.Forget ();
			}
			Play.Do ("click MenuBtn", "click MenuCloseBtn", "drag ItemShortStick Square3", "drag ItemBall Stick4", "click StageStartButton",
				"wait 0.2", "turn Stick1 90", "turn Flying2 90", "wait 3", "move sword(Clone) 16 1", "turn Square3 90", "wait 0.2",
				"push ShortStick(Clone) 3 0", "move ShortStick(Clone) 20 2", "wait 0.1", "move ShortBall(Clone) 20 2", "wait 0.2");
			string heard = Play.Seen;
			if (mute == 1) {
				Assert.DoesNotContain ("sound:", heard);
				Assert.DoesNotContain ("music:", heard);
				continue;
			}
			int at = 0;
			// Expected sounds in order; se34 appears twice, so it must be heard twice.
			foreach (string sound in new string[] { "se1", "se39", "se0", "se34", "se37", "se34", "se1", "se2" }) {
				// Each search starts one past the previous match: with a first match at 40, the
				// next search starts at 41. A sound that is missing or out of order gives -1.
				at = heard.IndexOf ("sound: " + sound + "\n", at);
				Assert.True (at >= 0, sound + " not heard in order:\n" + heard);
				at++;
			}
		}
	}
}
