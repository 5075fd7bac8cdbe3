// The rules under placing and the stage menu: snapping, the bag, coins, the start button, items in the chain, pause and hints.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Enters a stage, sometimes with saved prefs, then drives it with Play.Do scripts (drag, wait,
/// click, key, tap) or raw pointer frames. It checks the placing rules through component flags,
/// button state, Time.timeScale and saved prefs. Count reads the sprite name of a button's Image
/// child, so a button's item count is compared as a string. OnScreen turns an object's world
/// position into screen pixels, so a test can drag by hand and assert while the item is still held.
/// </summary>
public class ItemRulesTests {

	static string Count (string button) {
		return Play.Get<Image> (button + "/Image").sprite.name;
	}

	static Vector2 OnScreen (string name) {
		return Camera.main.WorldToScreenPoint (Play.Find (name).transform.position);
	}

	[Fact]
	public void ADropSnapsOnlyOntoAPermittedPoint () {
		Stage.Enter (14);
		Play.Do ("drag ItemBall Square1");
		// On stage 14 the ball fixes onto Square1, but the stick on wheelGear3 and the spear on
		// elevatorHead stay unfixed.
		Assert.True (Play.Get<ItemBehavior> ("ShortBall(Clone)").fix);
		Play.Do ("drag ItemShortStick wheelGear3");
		Assert.False (Play.Get<ItemBehavior> ("ShortStick(Clone)").fix);
		Play.Do ("drag ItemSpear elevatorHead");
		Assert.False (Play.Get<ItemBehavior> ("ShortSpear(Clone)").fix);
		// After a second the fixed ball sits at (8, 2.4). The unfixed items were not pulled to x
		// 16 or x 12, compared to one decimal place.
		Play.Do ("wait 1");
		Assert.Equal (new Vector2 (8, 2.4f), (Vector2)Play.Find ("ShortBall(Clone)").transform.position);
		Assert.NotEqual (16f, Play.Find ("ShortStick(Clone)").transform.position.x, 1);
		Assert.NotEqual (12f, Play.Find ("ShortSpear(Clone)").transform.position.x, 1);
	}

	[Fact]
	public void AnItemDroppedOnTheBagGoesBackAndItsCountReturns () {
		Stage.Enter (7);
		Play.Do ("drag ItemShortStick Square1", "wait 0.5");
		// The count drops to 1 after one drag and goes back to 2 once the stick is dropped on Bag,
		// so stage 7 gives two sticks.
		Assert.Equal ("1", Count ("StickBtn"));
		Play.Do ("drag ShortStick(Clone) Bag");
		Assert.Equal ("2", Count ("StickBtn"));
		Play.Do ("wait 1.1");
		// After 1.1 s the returned clone is gone, and the start button no longer lists it among
		// its items.
		Assert.Null (Play.Find ("ShortStick(Clone)"));
		Assert.Empty (Play.Get<StartButton> ("StageStartButton").Items);
		// Two more drags use up both sticks, so the count reads "0".
		Play.Do ("drag ItemShortStick Stick3", "drag ItemShortStick Square1");
		Assert.Equal ("0", Count ("StickBtn"));
	}

	[Fact]
	public void AnItemOnACoinShowsTheCrossAndKeepsStartDisabledUntilMoved () {
		Stage.Enter (7);
		// While the stick is on a coin, its Cross sprite is on, its Circle sprite is off and start
		// is disabled. Moving it onto Square1 sets PutFlag and enables start again.
		Play.Do ("drag ItemShortStick Coin1", "wait 0.2", "show");
		Assert.Contains ("(can't be put here)", Play.Seen);
		Transform stick = Play.Find ("ShortStick(Clone)").transform;
		Assert.True (stick.FindChild ("Cross").GetComponent<SpriteRenderer> ().enabled);
		Assert.False (stick.FindChild ("Circle").GetComponent<SpriteRenderer> ().enabled);
		Assert.False (Play.Get<Button> ("StageStartButton").interactable);
		Play.Do ("drag ShortStick(Clone) Square1", "wait 0.5");
		Assert.True (Play.Get<ColFlag> ("ShortStick(Clone)").PutFlag);
		Assert.True (Play.Get<Button> ("StageStartButton").interactable);
	}

	[Fact]
	public void StartWaitsUntilEveryItemIsPlacedAndNoneIsHeld () {
		Stage.Enter (7);
		Button start = Play.Get<Button> ("StageStartButton");
		Play.Do ("drag ItemShortStick Square1", "wait 0.5");
		Assert.True (start.interactable);
		// The ball is dragged by hand from its button toward Coin2 over ten frames. With i = 5 the
		// pointer is halfway, and start is checked while the ball is still held.
		Vector2 bag = OnScreen ("ItemBall"), coin = OnScreen ("Coin2");
		Engine.SetPointer (bag, true);
		Engine.Step ();
		for (int i = 1; i <= 10; i++) {
			Engine.SetPointer (Vector2.Lerp (bag, coin, i / 10f), true);
			Engine.Step ();
		}
		Assert.False (start.interactable);
		// Releasing on a coin keeps start disabled. It is enabled again only once the ball is
		// moved onto Stick3.
		Engine.SetPointer (coin, false);
		Play.Do ("wait 0.2");
		Assert.False (start.interactable);
		Play.Do ("drag ShortBall(Clone) Stick3", "wait 0.5");
		Assert.True (start.interactable);
	}

	[Fact]
	public void MovingItemsJoinTheChainABallOnlyAhead () {
		Stage.Enter (7);
		Play.Do ("drag ItemBall Stick3", "wait 0.5");
		Stage.Start ();
		Transform ball = Play.Find ("ShortBall(Clone)").transform;
		// A push to the right (0.5, 0) puts the ball first in gameManager.activated. A push to the
		// left (-0.5, 0) takes it out of the list, and a push down (0, -0.5) puts it first again.
		Play.Do ("push ShortBall(Clone) 0.5 0", "wait 0.1");
		Assert.True (Play.Get<ShortBalls> ("ShortBall(Clone)").active);
		Assert.Same (ball, gameManager.activated [0]);
		Play.Do ("push ShortBall(Clone) -0.5 0", "wait 0.1");
		Assert.False (gameManager.activated.Contains (ball));
		Play.Do ("push ShortBall(Clone) 0 -0.5", "wait 0.1");
		Assert.Same (ball, gameManager.activated [0]);
		// The tilted, pushed and moved stick takes the lead and the ball drops out. Stopping the
		// stick with push 0 0 hands the lead back to the ball.
		Play.Do ("turn ShortStick(Clone) 15", "push ShortStick(Clone) 1 0", "move ShortStick(Clone) 20 3", "wait 0.1");
		Assert.Same (Play.Find ("ShortStick(Clone)").transform, gameManager.activated [0]);
		Assert.False (gameManager.activated.Contains (ball));
		Play.Do ("push ShortStick(Clone) 0 0", "wait 0.1");
		Assert.Same (ball, gameManager.activated [0]);
	}

	[Fact]
	public void TheMenuPausesAndOnlyTheBackKeysTitleBackResumes () {
		Stage.Enter (7);
		// Opening the menu sets timeScale to 0, and clicking MenuBtn again resumes and clears
		// openFlag.
		Play.Do ("click MenuBtn", "wait 0.6");
		Assert.Equal (0f, Time.timeScale);
		Play.Do ("click MenuBtn", "wait 0.5");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (MenuPopUpManager.openFlag);
		// No on the title-back popup closes only that popup. The menu is still open, so time stays
		// at 0 until MenuCloseBtn.
		Play.Do ("click MenuBtn", "wait 0.6", "click TitleBackBtn", "wait 0.6", "click TitleBackNoBtn", "wait 0.5");
		Assert.False (Stage.Shown ("TitleBackPopUp"));
		Assert.Equal (0f, Time.timeScale);
		Play.Do ("click MenuCloseBtn", "wait 0.5");
		Assert.Equal (1f, Time.timeScale);
		// Escape opens the title-back popup by itself and pauses. With no menu under it, No
		// resumes at once.
		Play.Do ("key Escape", "wait 0.6");
		Assert.True (Stage.Shown ("TitleBackPopUp"));
		Assert.Equal (0f, Time.timeScale);
		Play.Do ("click TitleBackNoBtn", "wait 0.5");
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void HintsUnlockByPlaysAndTheTenthStartBadgesThem () {
		// Stage 7 has 9 saved plays. Hint 1 needs 5, hint 2 needs 10 and hint 3 needs 15, so the
		// texts read "5/5 9/10 9/15": the first is capped at its need. Only Blind1 is lifted.
		Stage.Enter (7, Play.Saved ("STAGE_RELEASE", 20), Play.Saved ("STAGE_NOW", 9), Play.Saved ("PLAY_NUM_7", 9));
		Assert.False (Play.Get<Image> ("MenuBadge").enabled);
		Play.Do ("click MenuBtn", "wait 0.6", "click HintBtn", "wait 0.6");
		Assert.Equal ("5/5 9/10 9/15", Play.Get<Text> ("PlayNum1").text + " " + Play.Get<Text> ("PlayNum2").text + " " + Play.Get<Text> ("PlayNum3").text);
		Assert.False (Play.Find ("Blind1").activeSelf);
		Assert.True (Play.Find ("Blind2").activeSelf);
		Play.Do ("click HintCloseBtn", "click MenuCloseBtn", "wait 0.5");
		// The start raises PLAY_NUM_7 from 9 to 10, which reaches hint 2's need and sets
		// HINT_BADGE_7 to 1.
		Stage.Start ();
		Assert.Equal (10, Play.Pref ("PLAY_NUM_7"));
		Assert.Equal (1, Play.Pref ("HINT_BADGE_7"));
		Play.Do ("click ResetButton", "wait 0.5");
		Assert.True (Play.Get<Image> ("MenuBadge").enabled && Play.Get<Image> ("HintBadge").enabled);
		// Opening the hints with the badge set shows "10/10", lifts Blind2 and clears HINT_BADGE_7
		// back to 0.
		Play.Do ("click MenuBtn", "wait 0.6", "click HintBtn", "wait 0.6");
		Assert.Equal ("10/10", Play.Get<Text> ("PlayNum2").text);
		Assert.False (Play.Find ("Blind2").activeSelf);
		Assert.True (Play.Find ("Blind3").activeSelf);
		Assert.Equal (0, Play.Pref ("HINT_BADGE_7"));
		Play.Do ("click HintCloseBtn", "click MenuCloseBtn", "wait 0.5");
		// The eleventh start (after the Hero tap, the ResetButton shows) counts 11 plays but does
		// not set the badge again.
		Play.Do ("drag ItemShortStick Stick3", "wait 0.5", "tap Hero", "wait 0.3");
		Assert.True (Stage.Shown ("ResetButton"));
		Assert.Equal (11, Play.Pref ("PLAY_NUM_7"));
		Assert.Equal (0, Play.Pref ("HINT_BADGE_7"));
	}
}
