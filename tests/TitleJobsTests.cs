// The Title jobs (start, options, picture book, sign-in, back key, touches, KamTest, small parts) and their rules.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleJobsTests {

	static float X (string name) {
		// Reads local position, which scrolling and swiping change.
		return Play.Find (name).transform.localPosition.x;
	}

	[Fact]
	public void TitleShowsVersionPlaysMusicAndStartsTheGame () {
		Play.Launch ();
		Play.Do ("wait 0.4");
		// Title music starts between 0.4 and 0.6 s after launch.
		Assert.DoesNotContain ("music: bgm0", Play.Seen);
		Play.Do ("wait 0.2");
		Assert.Contains ("music: bgm0", Play.Seen);
		Assert.Equal ("Ver: 1.0.0", Play.Get<Text> ("VersionViewer").text);
		Play.Do ("click TitleLogoBtn", "wait 0.5");
		// The logo starts the game too: the start image animates at once, and the scene loads only
		// between 0.5 and 1.1 s.
		Assert.True (Play.Get<Animator> ("GameStartImage").GetBool ("isTouched"));
		Assert.DoesNotContain ("scene: StageSelect", Play.Seen);
		Play.Do ("wait 0.6");
		Assert.Contains ("scene: StageSelect", Play.Seen);
	}

	[Fact]
	public void SoundOffAndOnAreSavedAndHeardOnBothScreens () {
		Play.Launch ();
		Play.Do ("wait 0.6", "click OptionBtn", "click SoundOffBtn");
		// Turning sound off saves Mute as 1 and disables its own button until sound is turned back
		// on.
		Assert.Equal (1, Play.Pref ("Mute"));
		Assert.False (Play.Get<Button> ("SoundOffBtn").interactable);
		Play.Forget ();
		Play.Do ("click OptionCloseBtn", "click GameStartBtn", "wait 1.2");
		// While muted, nothing is heard through closing the options and moving to the stage
		// select.
		Assert.DoesNotContain ("sound:", Play.Seen);
		Play.Do ("click OptionBtn", "click SoundOnBtn");
		Assert.Equal (0, Play.Pref ("Mute"));
		Play.Forget ();
		Play.Do ("click OptionCloseBtn");
		// Turning sound back on saves 0, and the next button press plays se21.
		Assert.Contains ("sound: se21", Play.Seen);
	}

	[Fact]
	public void OnlyASavedOneMutesAtLaunch () {
		Play.Launch (Play.Saved ("Mute", 1));
		Play.Do ("wait 0.6", "click ZukanBtn");
		Assert.DoesNotContain ("music:", Play.Seen);
		Assert.DoesNotContain ("sound:", Play.Seen);
		// A Mute of 2 does not mute; only a saved 1 does.
		Play.Launch (Play.Saved ("Mute", 2));
		Play.Do ("wait 0.6");
		Assert.Contains ("music: bgm0", Play.Seen);
	}

	[Fact]
	public void PictureBookPagesAndClosesOnEscape () {
		Play.Launch ();
		Play.Do ("wait 0.6", "click ZukanBtn", "wait 0.5");
		Text no = Play.Get<Text> ("ZukanNo");
		Assert.Equal ("图鉴No. 01", no.text);
		// Two steps forward and one back go from 01 through 03 to 02.
		Play.Do ("click ZukanSusumuBtn", "click ZukanSusumuBtn", "click ZukanModoruBtn");
		Assert.Equal ("图鉴No. 02", no.text);
		Assert.Equal ("小多米诺", Play.Get<Text> ("DominoName").text);
		Play.Do ("key Escape", "wait 0.4");
		Assert.Equal (0f, Play.Find ("ZukanPopUp").transform.localScale.x);
		Assert.False (Play.Find ("ZukanGuard").activeSelf);
		Assert.Equal (1f, Time.timeScale);
		// Escape closes the book, unpauses and does not also open the quit popup.
		Assert.False (Play.Find ("GameEndPopUp").activeSelf);
	}

	[Fact]
	public void PictureBookWrapsBothWaysAndItsGuardCloses () {
		Play.Launch ();
		// Going back from page 01 wraps to the last page, 28.
		Play.Do ("wait 0.6", "click ZukanBtn", "wait 0.5", "click ZukanModoruBtn");
		Assert.Equal ("图鉴No. 28", Play.Get<Text> ("ZukanNo").text);
		Assert.Equal ("魔王多米诺", Play.Get<Text> ("DominoName").text);
		Play.Do ("click ZukanSusumuBtn");
		Assert.Equal ("图鉴No. 01", Play.Get<Text> ("ZukanNo").text);
		// Clicking the guard closes the book like Escape does, and it reopens at full scale.
		Play.Do ("click ZukanGuard", "wait 0.4");
		Assert.Equal (0f, Play.Find ("ZukanPopUp").transform.localScale.x);
		Play.Do ("click ZukanBtn", "wait 0.5");
		Assert.Equal (1f, Play.Find ("ZukanPopUp").transform.localScale.x, 2);
	}

	[Fact]
	public void SignInFailureShowsTheDialogAndAchievementsSignInFirst () {
		// Sets how sign-in turns out; the finally block restores "ok" so later tests sign in
		// normally.
		Game.Apply ("signin fail");
		try {
			Play.Launch ();
			Play.Do ("wait 0.6", "click GooglePlusBtn");
			Assert.Contains ("sign-in: failed\ndialog: 登录失败。  | 登录失败。", Play.Seen);
			// After a failed sign-in the dialog shows and the sign-in button stays.
			Assert.True (Play.Find ("GooglePlusBtn").activeSelf);
			Game.Apply ("signin ok");
			// The achievement button signs in before showing its list, and the sign-in button is
			// hidden afterwards.
			Play.Do ("click AchievementBtn");
			Assert.Contains ("sign-in: ok\nachievement: list shown", Play.Seen);
			Assert.False (Play.Find ("GooglePlusBtn").activeSelf);
		} finally {
			Game.Apply ("signin ok");
		}
	}

	[Fact]
	public void BackKeyAsksToLeaveAStageAndToQuitTitle () {
		Play.Launch (Play.Saved ("STAGE_RELEASE", 2), Play.Saved ("STAGE_NOW", 2));
		// The 7.5 s wait passes the entry pan; Escape then opens the back popup and pauses.
		Play.Do ("wait 0.6", "click GameStartBtn", "wait 1.2", "click Stg2Btn", "wait 1", "click EnterBtn", "wait 7.5", "key Escape", "wait 0.5");
		Assert.Equal (1f, Play.Find ("TitleBackPopUp").transform.localScale.y, 2);
		Assert.Equal (0f, Time.timeScale);
		// A second Escape closes the popup and restores the time scale to 1.
		Play.Do ("key Escape", "wait 0.4");
		Assert.Equal (0f, Play.Find ("TitleBackPopUp").transform.localScale.y);
		Assert.Equal (1f, Time.timeScale);
		Play.Launch ();
		// On Title, Escape opens the quit popup together with its guard.
		Play.Do ("wait 0.6", "key Escape", "wait 0.4");
		Assert.True (Play.Find ("GameEndPopUp").activeSelf);
		Assert.True (Play.Find ("GameEndGuard").activeSelf);
		Play.Do ("click GameEndNoBtn", "wait 0.4");
		Assert.False (Play.Find ("GameEndGuard").activeSelf);
		Assert.Equal (0f, Play.Find ("GameEndPopUp").transform.localScale.y);
		Play.Do ("key Escape", "wait 0.4", "click GameEndYesBtn", "wait 0.3");
		// Quitting comes between 0.3 and 0.6 s after Yes.
		Assert.DoesNotContain ("quit", Play.Seen);
		Play.Do ("wait 0.3");
		Assert.Contains ("quit", Play.Seen);
	}

	[Fact]
	public void TheEscapeThatClosesAPopupOpensNoOther () {
		Play.Launch ();
		// The Escape that closes the options does not go on to open the quit popup.
		Play.Do ("wait 0.6", "click OptionBtn", "wait 0.5", "key Escape", "wait 0.5");
		Assert.False (Play.Find ("OptionGuard").activeSelf);
		Assert.False (Play.Find ("GameEndGuard").activeSelf);
		Play.Do ("key Escape", "wait 0.4");
		// Only the next Escape opens the quit popup.
		Assert.True (Play.Find ("GameEndGuard").activeSelf);
		// A popup opened from the stage menu: the Escape after it only closes the menu.
		Stage.Enter (6);
		// TitleBackNo closes the back popup; the following Escape then closes the menu, clears the
		// menu flag and unpauses.
		Play.Do ("click MenuBtn", "wait 0.5", "click TitleBackBtn", "wait 0.6", "click TitleBackNoBtn", "wait 0.4", "key Escape", "wait 0.5");
		Assert.False (MenuPopUpManager.openFlag);
		Assert.False (Stage.Shown ("TitleBackPopUp"));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void ATouchSpawnsEffectsThatRemoveThemselves () {
		Play.Launch ();
		Play.Do ("wait 0.6", "tap 100 300");
		GameObject plain = Play.Find ("TouchEffectSprite(Clone)");
		// A tap on empty space spawns an effect whose "enable" flag is false, and the effect is
		// gone within 0.4 s.
		Assert.False (plain.GetComponent<Animator> ().GetBool ("enable"));
		Assert.True (plain.GetComponent<Animator> ().enabled);
		Play.Do ("wait 0.4");
		Assert.Null (Play.Find ("TouchEffectSprite(Clone)"));
		Play.Do ("tap OptionBtn");
		// A tap on a button spawns the effect with "enable" set.
		Assert.True (Play.Get<Animator> ("TouchEffectSprite(Clone)").GetBool ("enable"));
		Play.Do ("drag 300 300 700 300");
		// A drag spawns a particle effect that removes itself within 1.1 s.
		Assert.NotNull (Play.Find ("TouchEffectParticle(Clone)"));
		Play.Do ("wait 1.1");
		Assert.Null (Play.Find ("TouchEffectParticle(Clone)"));
	}

	[Fact]
	public void KamTestRecordsMutedAndGoesBackToTitle () {
		Play.Launch ();
		Play.Do ("wait 0.6", "click KamTestBtn", "wait 0.1");
		Assert.Contains ("scene: KamTest", Play.Seen);
		Play.Do ("click RecTestBtn");
		Assert.Contains ("recording: started", Play.Seen);
		// Recording drops the listener volume to 0, and stopping sets it to 0.36.
		Assert.Equal (0f, AudioListener.volume);
		Play.Do ("click RecStopBtn");
		Assert.Equal (0.36f, AudioListener.volume);
		Assert.Contains ("recording: stopped", Play.Seen);
		Assert.Contains ("recording: share view Test | TEST", Play.Seen);
		Play.Forget ();
		Play.Do ("click ToTitleBtn", "wait 0.1");
		Assert.Contains ("scene: Title", Play.Seen);
	}

	[Fact]
	public void SmallPartsSwipeStayOneAndShrinkWhileHeld () {
		Play.Launch ();
		// Taken before leaving Title, so the check below proves the same instance survives the
		// scene changes.
		DominoManager manager = Object.FindObjectOfType<DominoManager> ();
		Play.Do ("wait 0.6", "click KamTestBtn", "wait 0.1");
		float swipe = X ("SwipeImage"), swipe2 = X ("Swipe2Image");
		Play.Do ("drag 300 300 500 300");
		// A rightward drag moves SwipeImage left and Swipe2Image right, and names the swipe.
		Assert.True (X ("SwipeImage") < swipe);
		Assert.True (X ("Swipe2Image") > swipe2);
		Assert.Equal ("RightSwipe", Play.Get<Text> ("SwipeText").text);
		TestSingleton single = Object.FindObjectOfType<TestSingleton> ();
		Play.Do ("click ToKamTestBtn", "wait 0.1", "click ToTitleBtn", "wait 0.1");
		// After Title, KamTest and Title again, one TestSingleton and the same DominoManager
		// remain; Assert.Equal compares the arrays element by element.
		Assert.Equal (new[] { single }, Object.FindObjectsOfType<TestSingleton> ());
		Assert.Equal (new[] { manager }, Object.FindObjectsOfType<DominoManager> ());
		float bg = X ("TitleBG");
		Play.Do ("wait 0.6", "press GameStartBtn");
		// Holding the start button shifts the title background left and scales the button to 0.8;
		// releasing it brings the scale back to 1.
		Assert.True (X ("TitleBG") < bg);
		Assert.Equal (0.8f, Play.Find ("GameStartBtn").transform.localScale.x, 3);
		Play.Do ("release GameStartBtn");
		Assert.Equal (1f, Play.Find ("GameStartBtn").transform.localScale.x, 3);
	}
}
