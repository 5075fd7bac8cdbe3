// The rules under a run: each monster kind's death and activity, the chain the camera follows, victory against a miss.
using UnityEngine;
using Xunit;

/// <summary>
/// Enters a stage and moves its monsters directly with turn, move and push, then checks
/// MonsterBehavior.death and gameManager.activated. The first entry of activated is the leader,
/// which the camera may follow. M looks a monster up via Stage.Monster, Active checks membership of
/// the list and Leads checks its first entry. Play.Forget is called before sound checks so that
/// Play.Seen only holds what happens afterwards.
/// </summary>
public class MonsterRulesTests {

	static MonsterBehavior M (string name) {
		return Stage.Monster (name);
	}

	static bool Leads (string name) {
		// The Count check makes an empty chain read as "not leading" instead of failing on index
		// 0.
		return gameManager.activated.Count > 0 && (Transform)gameManager.activated [0] == Play.Find (name).transform;
	}

	static bool Active (string name) {
		return gameManager.activated.Contains (Play.Find (name).transform);
	}

	[Fact]
	public void ASquareDiesPastItsCornerOrOnTheFieldAndMovesFromOne () {
		Stage.Enter (17);
		// Square1 lives at 25° and dies at 28°, so its tipping angle lies between the two.
		Play.Do ("turn Square1 25", "wait 0.1");
		Assert.False (M ("Square1").death);
		Play.Do ("turn Square1 28", "wait 0.1");
		Assert.True (M ("Square1").death);
		// Moved onto the field at (20, -3), Square4 dies and reads a z angle of 0.
		Play.Do ("move Square4 20 -3", "wait 0.1");
		Assert.True (M ("Square4").death);
		Assert.Equal (0f, Play.Find ("Square4").transform.eulerAngles.z);
		// A push of 0.9 leaves the dead square out of the chain, while 1 makes it lead. The
		// activity threshold lies in between, and stopping it removes it again.
		Play.Do ("push Square4 0.9 0", "wait 0.1");
		Assert.False (Active ("Square4"));
		Play.Do ("push Square4 1 0", "wait 0.1");
		Assert.True (Leads ("Square4"));
		Play.Do ("push Square4 0 0", "wait 0.1");
		Assert.False (Active ("Square4"));
	}

	[Fact]
	public void ATriangleDiesOnlyByTouchingTheFieldOrADeadMonster () {
		Stage.Enter (16);
		// A part of a monster, with its own body, is looked up as that monster.
		Play.Do ("move Triangle2 20 1", "wait 0.1");
		// Moving a part of the monster must raise no engine error when the part is looked up as
		// Triangle2.
		Assert.Empty (Engine.Errors);
		Assert.False (M ("Triangle2").death);
		// Turning it to 80° and moving it to (8, 1) do not kill it. Only turning Stick1 to 90°
		// does.
		Play.Do ("turn Triangle2 80", "wait 0.1");
		Assert.False (M ("Triangle2").death);
		Play.Do ("move Triangle2 8 1", "wait 0.1");
		Assert.False (M ("Triangle2").death);
		Play.Do ("turn Stick1 90", "wait 0.1");
		Assert.True (M ("Triangle2").death);
		// Once dead, even a push of 0.05 makes the triangle lead, far below the square's threshold
		// of 1.
		Play.Do ("push Triangle2 0.05 0", "wait 0.1");
		Assert.True (Leads ("Triangle2"));
	}

	[Fact]
	public void AStickFallsPastItsNarrowAngleAndOnlyADeadOneMoves () {
		Stage.Enter (7);
		// At 9° the stick stays alive, and a push of 2 does not make it active. At 10° it dies and
		// the same motion leads.
		Play.Do ("turn Stick3 9", "push Stick3 2 0", "wait 0.1");
		Assert.False (M ("Stick3").death);
		Assert.False (Active ("Stick3"));
		Play.Do ("turn Stick3 10", "wait 0.1");
		Assert.True (M ("Stick3").death);
		Assert.True (Leads ("Stick3"));
		// A push of (1, -1) takes the dead stick out of the chain.
		Play.Do ("push Stick3 1 -1", "wait 0.1");
		Assert.False (Active ("Stick3"));
	}

	[Fact]
	public void ACupFallsPastItsAngleAndLeadsByItsBalls () {
		Stage.Enter (15);
		// Cup2 lives at 50° and dies at 55°. Its activity then shows through LittleBall1, and a
		// later push on LittleBall5 moves the lead to that ball.
		Play.Do ("turn Cup2 50", "wait 0.1");
		Assert.False (M ("Cup2").death);
		Play.Do ("turn Cup2 55", "push Cup2 2 0", "wait 0.1");
		Assert.True (M ("Cup2").death);
		Assert.True (Leads ("LittleBall1"));
		Play.Do ("push LittleBall5 1 0", "wait 0.1");
		Assert.True (Leads ("LittleBall5"));
	}

	[Fact]
	public void AnElevatorRisesOnlyAfterTheStartThenDiesAtItsHeight () {
		Stage.Enter (10);
		// Before Stage.Start, moving Stick3 leaves elevator2 at y 0.
		Play.Do ("move Stick3 12 1", "wait 0.2", "move Stick3 16 1.5");
		Assert.Equal (0f, Play.Find ("elevator2").transform.position.y);
		Stage.Start ();
		Play.Do ("turn Square1 90", "wait 0.1");
		Play.Forget ();
		Play.Do ("move Square1 12 1", "wait 0.04");
		// 0.04 s after Square1 is moved, the elevator is rising and alive. 0.2 s later it is dead
		// at y 2 (two decimals), has played se34 and its head is out of the chain.
		Assert.True (Play.Find ("elevator2").transform.position.y > 0);
		Assert.False (M ("elevator2").death);
		Play.Do ("wait 0.2");
		Assert.True (M ("elevator2").death);
		Assert.Equal (2f, Play.Find ("elevator2").transform.position.y, 2);
		Assert.Contains ("sound: se34", Play.Seen);
		Assert.False (Active ("elevatorHead"));
	}

	[Fact]
	public void AFlyingMonsterBobsUntilItTipsThenFalls () {
		Stage.Enter (12);
		float y = Play.Find ("Flying2").transform.position.y;
		Play.Do ("wait 0.1");
		// The flying monster's y changes within 0.1 s, so it bobs on its own.
		Assert.NotEqual (y, Play.Find ("Flying2").transform.position.y);
		// It lives at 40° and dies at 50°. Both the body and LeftWing get gravityScale 4.
		Play.Do ("turn Flying2 40", "wait 0.1");
		Assert.False (M ("Flying2").death);
		Play.Do ("turn Flying2 50", "push Flying2 0 -2", "wait 0.1");
		Assert.True (M ("Flying2").death);
		Assert.Equal (4f, Play.Get<Rigidbody2D> ("Flying2").gravityScale);
		Assert.Equal (4f, Play.Get<Rigidbody2D> ("LeftWing").gravityScale);
		Assert.True (Leads ("Flying2"));
		y = Play.Find ("Flying2").transform.position.y;
		// Once stopped, its y holds over 0.1 s and it leaves the chain.
		Play.Do ("push Flying2 0 0", "wait 0.1");
		Assert.Equal (y, Play.Find ("Flying2").transform.position.y);
		Assert.False (Active ("Flying2"));
	}

	[Fact]
	public void AWheelgearDiesOnlyUpsideDownAndMovesWhileItSpins () {
		Stage.Enter (7);
		// At 174°, 186° and 90° the wheelgear stays alive, yet at 176° it dies, so its death
		// window lies strictly inside 174°–186°.
		foreach (float angle in new float[] { 174, 186, 90 }) {
			Play.Do ("turn wheelGear2 " + angle, "wait 0.1");
			Assert.False (M ("wheelGear2").death);
		}
		// A spin of 30 alone, with no linear push, makes it lead.
		Play.Get<Rigidbody2D> ("wheelGear2").angularVelocity = 30;
		Play.Do ("wait 0.1");
		Assert.True (Leads ("wheelGear2"));
		Play.Do ("turn wheelGear2 176", "wait 0.1");
		Assert.True (M ("wheelGear2").death);
		Assert.False (Active ("wheelGear2"));
	}

	[Fact]
	public void ACannonFiresOnceAndItsShellDiesOnAnotherMonster () {
		Stage.Enter (9);
		// The stopper at (12, 0.75) keeps the cannon from firing for 0.8 s. Moving the stopper to
		// (12, 4) lets it fire.
		Play.Do ("turn Square1 90", "move Stopper 12 0.75", "wait 0.8");
		Assert.Null (Play.Find ("Bullet(Clone)"));
		Play.Forget ();
		Play.Do ("wait 0.4", "move Stopper 12 4", "wait 2");
		Assert.True (M ("Cannon2").death);
		Assert.Single (Object.FindObjectsOfType<Bullet> ());
		// Split gives 2 pieces, so se19 was recorded exactly once, which matches the single
		// Bullet.
		Assert.Equal (2, Play.Seen.Split ("sound: se19").Length);
		Bullet shell = Play.Get<Bullet> ("Bullet(Clone)");
		Assert.Equal (new Vector3 (13, 1.25f, 0), shell.transform.position);
		Assert.False (shell.death);
		Play.Forget ();
		// The shell starts at (13, 1.25) alive. Moved onto another monster at (8, 1), it dies with
		// se34.
		Play.Do ("move Bullet(Clone) 8 1", "wait 0.1");
		Assert.True (shell.death);
		Assert.Contains ("sound: se34", Play.Seen);
	}

	[Fact]
	public void APolygonBossDiesByAMonsterNotAnItem () {
		Stage.Enter (16);
		// The placed stick at (16, 1.5) leaves the boss alive, and Triangle2 at the same point
		// kills it. The boss body turns dynamic with velocity up and to the right.
		Play.Do ("drag ItemShortStick Stick1", "wait 0.5", "move ShortStick(Clone) 16 1.5", "wait 0.1");
		Assert.False (M ("PolygonBoss3").death);
		Play.Do ("move Triangle2 16 1.5", "wait 0.1");
		Assert.True (M ("PolygonBoss3").death);
		Rigidbody2D body = Play.Get<Rigidbody2D> ("PolygonBoss3");
		Assert.False (body.isKinematic);
		Assert.True (body.velocity.x > 0 && body.velocity.y > 0);
	}

	[Fact]
	public void ATwoLegBossFallsOnlyByItsRightLegAndGoesQuiet () {
		Stage.Enter (6);
		// Turning Body and LeftLeg to 90° does not kill the boss, but 10° on RightLeg does. That
		// leg's SoundFlag is then off.
		Play.Do ("turn Body 90", "turn LeftLeg 90", "wait 0.1");
		Assert.False (M ("TwoLegBoss2").death);
		Play.Do ("turn RightLeg 10", "wait 0.1");
		Assert.True (M ("TwoLegBoss2").death);
		Assert.False (Play.Get<GeneralMonsterSE> ("RightLeg").SoundFlag);
		Assert.True (Leads ("Body"));
		// Square3 moved to (13.2, 1) dies.
		Play.Do ("move Square3 13.2 1", "wait 0.1");
		Assert.True (M ("Square3").death);
	}

	[Fact]
	public void TheKingThrowsBackAHitterAndFallsAfterTheLastShot () {
		Stage.Enter (20);
		Stage.Start ();
		Animator king = Play.Get<Animator> ("lastBoss");
		Play.Forget ();
		Play.Do ("turn Square1 90", "turn Stick2 90", "move ShortStick(Clone) 19 2", "wait 0.1");
		// The hit stick sets kingState to 1 with se1. 1.2 s later the stick has been thrown back
		// at (-30, 30).
		Assert.Equal (1, king.GetInteger ("kingState"));
		Assert.Contains ("sound: se1", Play.Seen);
		Play.Do ("wait 1.2");
		Assert.Equal (new Vector2 (-30, 30), Play.Get<Rigidbody2D> ("ShortStick(Clone)").velocity);
		// Moving the last shot onto the king sets kingState 2 with se37.
		Play.Do ("wait 1.5", "move lastShooting(Clone) 20 4.75", "wait 0.1");
		Assert.Equal (2, king.GetInteger ("kingState"));
		Assert.Contains ("sound: se37", Play.Seen);
		// The hero meets the king while he falls: a miss that his fall does not turn into a clear.
		Play.Do ("move Hero 19 2", "wait 4.4");
		// The miss is set before the king is marked dead 1.7 s later, and no ResultPopUp appears.
		Assert.True (gameManager.lose);
		Assert.False (M ("lastBoss").death);
		Play.Do ("wait 1.7");
		Assert.True (M ("lastBoss").death);
		Assert.False (Stage.Shown ("ResultPopUp"));
	}

	[Fact]
	public void PassingADeadMonsterIsFineButMeetingALiveOneLosesForGood () {
		Stage.Enter (13);
		Stage.Start ("Square2");
		// With wheelGear1 turned over, the hero passes x 8 without losing, then meets a live
		// monster within another second.
		Play.Do ("turn wheelGear1 180", "wait 1.4");
		Assert.False (gameManager.lose);
		Assert.True (Play.Find ("Hero").transform.position.x > 8);
		Play.Do ("wait 1");
		Assert.True (gameManager.lose);
		float x = Play.Find ("Hero").transform.position.x;
		// After the loss, turning Square2 and Stick3 kills neither, and the hero stays at the same
		// x.
		Play.Do ("turn Square2 90", "turn Stick3 90", "wait 1.5");
		Assert.False (M ("Square2").death || M ("Stick3").death);
		Assert.Equal (x, Play.Find ("Hero").transform.position.x);
		Assert.False (Stage.Shown ("ResultPopUp"));
	}

	[Fact]
	public void TheNewestMoverLeadsAndTheCameraFollowsOnlyALeaderAhead () {
		Stage.Enter (7);
		Stage.Start ();
		// focusFlag is set so that the camera follows a leader.
		Camera.main.GetComponent<CameraMove> ().focusFlag = true;
		Transform camera = Camera.main.transform;
		Play.Do ("push Square1 2 0", "wait 0.1");
		Assert.True (Leads ("Square1"));
		// Square1 leads, yet the camera x holds over 0.3 s.
		float x = camera.position.x;
		Play.Do ("wait 0.3");
		Assert.Equal (x, camera.position.x);
		// Stick3 moved to x 24 takes the lead, Square1 becomes second, and the camera moves right.
		// Stopping Stick3 gives the lead back to Square1.
		Play.Do ("turn Stick3 90", "push Stick3 2 0", "move Stick3 24 1.5", "wait 0.3");
		Assert.True (Leads ("Stick3"));
		Assert.Same (Play.Find ("Square1").transform, gameManager.activated [1]);
		Assert.True (camera.position.x > x);
		Play.Do ("push Stick3 0 0", "wait 0.1");
		Assert.True (Leads ("Square1"));
		// A thrown sword leads all through its flight.
		Stage.Enter (12);
		// On stage 12 the thrown sword still leads at 3 s and 0.02 s later.
		Play.Do ("drag ItemShortStick Square3", "drag ItemBall Stick4", "click StageStartButton", "turn Stick1 90", "turn Flying2 90", "wait 3");
		Assert.True (Leads ("sword(Clone)"));
		Play.Do ("wait 0.02");
		Assert.True (Leads ("sword(Clone)"));
	}

	[Fact]
	public void OnlyAClearKeepsCoinsAndAnOldStageUnlocksNothing () {
		// Stage 7 is below a release of 9, and coin 2 was saved earlier.
		Stage.Enter (7, Play.Saved ("STAGE_RELEASE", 9), Play.Saved ("STAGE_NOW", 9), Play.Saved ("SAVE_COIN7_2", 1));
		Stage.Start ();
		Play.Do ("move ShortStick(Clone) 10 5", "wait 2.5");
		Assert.True (gameManager.lose);
		// After the miss, coin 0 counts as taken (COIN7_0 = 1) but is not saved. ResetButton
		// clears it.
		Assert.Equal (1, Play.Pref ("COIN7_0"));
		Assert.Equal (0, Play.Pref ("SAVE_COIN7_0"));
		Play.Do ("click ResetButton", "wait 0.5");
		Assert.Equal (0, Play.Pref ("COIN7_0"));
		Stage.Start ();
		Play.Do ("turn Square1 90", "turn wheelGear2 180", "turn Stick3 90", "wait 1.5");
		Assert.True (Stage.Shown ("ResultPopUp"));
		// After the clear, SAVE_COIN7_0 stays 0 and SAVE_COIN7_2 keeps its 1. STAGE_RELEASE stays
		// 9 and STAGE_RELEASE_FIRST stays 0.
		Assert.Equal (0, Play.Pref ("SAVE_COIN7_0"));
		Assert.Equal (1, Play.Pref ("SAVE_COIN7_2"));
		Assert.Equal (9, Play.Pref ("STAGE_RELEASE"));
		Assert.Equal (0, Play.Pref ("STAGE_RELEASE_FIRST"));
	}
}
