// host: the start that does the engine's part — the stage scenes 1 to 20, one builder for all of them.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one stage scene from the tables below. Make reads the stage's row of Layouts, lays out
/// the world, then builds the front canvas and hands each manager the objects it needs.
/// </summary>
static class StageScene {

	// The monsters along the hero's path, left to right.
	static readonly string[][] Layouts = {
		new string[] { "Square", "Square", "Stick" },
		new string[] { "Square", "Stick", "Square" },
		new string[] { "Stick", "Square", "Triangle" },
		new string[] { "Square", "Triangle", "Stick", "Square" },
		new string[] { "Square", "Flying", "Stick" },
		new string[] { "Stick", "TwoLegBoss", "Square" },
		new string[] { "Square", "wheelGear", "Stick" },
		new string[] { "TwoLegBoss", "Square", "Stick" },
		new string[] { "Square", "Cannon", "PolygonBoss" },
		new string[] { "Square", "elevator", "Stick" },
		new string[] { "elevator", "Square", "Triangle" },
		new string[] { "Stick", "Flying", "Square", "Stick" },
		new string[] { "wheelGear", "Square", "Stick" },
		new string[] { "Square", "elevator", "wheelGear" },
		new string[] { "Square", "Cup", "Cannon" },
		new string[] { "Stick", "Triangle", "PolygonBoss", "Antenna" },
		new string[] { "Square", "Stick", "TwoLegBoss", "Square" },
		new string[] { "Cannon", "Square", "PolygonBoss" },
		new string[] { "Square", "Flying", "Square", "Stick" },
		new string[] { "Square", "Stick", "King" },
	};

	// The bag: sticks, balls, spears.
	static readonly int[][] Bags = {
		new int[] { 1, 0, 0 }, new int[] { 2, 0, 0 }, new int[] { 1, 1, 0 }, new int[] { 2, 1, 0 }, new int[] { 1, 1, 1 },
	};

	// The tutorial of stages 1 to 5, and the hints each one shows when it ends.
	static readonly string[][] Tutorials = {
		new string[] { "Knock every domino monster over to clear the stage.",
			"Drag a stick out of the bag and drop it on a monster.",
			"Then press the start button, or tap the hero, to set off." },
		new string[] { "Two sticks this time.",
			"A stick dropped near a monster's head snaps on top of it.",
			"Place them all, then start." },
		new string[] { "The ball rolls where a stick can't.",
			"Every item must be placed before the start button works." },
		new string[] { "Drop an item back on the bag to take it back.",
			"Items can't sit on coins: a cross shows where they don't fit." },
		new string[] { "Some monsters fly. Knock them down too.",
			"Coins touched during the run are kept when you clear the stage." },
	};
	/// <summary>
	/// One value per tutorial stage. It is read at stage - 1, so entry 0 goes to stage 1 and entry
	/// 4 to stage 5, and it is passed on as the TextController's tutorialID.
	/// </summary>
	static readonly int[] TutorialIds = { 1, 3, 4, 6, 5 };

	/// <summary>
	/// Monster i (counting from 0) stands at FIRST_X + SPACING * i, so a three-monster row sits at
	/// x 8, 12 and 16. Coins, flag pole, wood bar and fall points are all placed from these two
	/// values.
	/// </summary>
	public const float FIRST_X = 8, SPACING = 4;

	/// <summary>
	/// stage must be 1 to 20. Layouts is read at stage - 1, so 0 or 21 throws
	/// IndexOutOfRangeException before anything is built.
	/// </summary>
	public static void Make (int stage) {
		string[] layout = Layouts [stage - 1];
		// The x of the last monster. Stage 20 adds one more SPACING because its King stands a step
		// further. Stage 1 gives 8 + 4 * 2 = 16; stage 20 gives 8 + 8 + 4 = 20.
		float lastX = FIRST_X + SPACING * (layout.Length - 1) + (stage == 20 ? SPACING : 0);
		// The stage reaches 14 past the last monster, and never less than x 30. On stage 1, right
		// = max(30, 30) = 30, mid = (-8.9 + 30) / 2 = 10.55 and width = 38.9. A four-monster stage
		// has lastX 20, so right is 34. Ground, Field, border line and clamp all take mid and
		// width from here, so they always cover the same span.
		float right = System.Math.Max (lastX + 14, 30), left = -8.9f, mid = (left + right) / 2, width = right - left;

		GameObject manager = Build.Go ("StageManager");
		manager.AddComponent<StageManager> ();
		GameObject camera = Build.MainCamera (0, 3.5f, 5);
		camera.AddComponent<cameraControl> ().StageManager = manager;
		camera.AddComponent<CameraMove> ();
		camera.AddComponent<CameraFocus> ();
		Build.Events ();

		// The ground the hero walks, the Field below it and the stage's extent.
		Build.Box (Build.Thing ("Ground", null, mid, -0.5f, width, 1), 1, 1).tag = "ground";
		// The Field is centred at y -3 and is 2 high, so it lies under the ground, which is
		// centred at -0.5 and is 1 high.
		Build.Box (Build.Thing ("Field", null, mid, -3, width, 2), 1, 1).tag = "Field";
		Build.Box (Build.Go ("borderLine", null, mid, -7), width, 1, true).gameObject.AddComponent<borderLine> ();
		// Ten high: the camera keeps its height (3.5) while the items are placed.
		GameObject clamp = Build.Go ("StageClamp", null, mid, 3.5f);
		// Scaled to the full stage width and centred at the camera's height of 3.5, the clamp
		// spans y -1.5 to 8.5.
		clamp.transform.localScale = new Vector3 (width, 10, 1);
		clamp.AddComponent<MeshCollider> ();

		Hero (manager);
		for (int i = 0; i < layout.Length; i++) {
			// The last boss stands a step further, behind the final fall point.
			Monster (layout [i], i + 1, FIRST_X + SPACING * i + (layout [i] == "King" ? SPACING : 0), manager);
		}
		for (int i = 0; i < 3; i++) {
			// Every stage has three coins, ids 0 to 2, at x 10, 14 and 18. Each one sits two past
			// a monster's spot.
			Coin (i, FIRST_X + 2 + SPACING * i);
		}
		// Stages 5, 10, 15 and 20 get a flag pole four past the last monster. On stage 5, with
		// lastX 16, it stands at x 20.
		if (stage % 5 == 0) {
			FlagPole (lastX + 4);
		}
		// Stages 2, 7, 12 and 17 get the wood bar six past the last monster. That is x 22 on stage
		// 2 (lastX 16) and x 26 on the four-monster stages 12 and 17.
		if (stage % 5 == 2) {
			WoodBar (lastX + 6);
		}
		if (stage == 12) {
			// The hero trips here and throws his sword: it lands just short of the third monster (moved into it,
			// it sticks there, and the camera follows the chain).
			Build.Box (Build.Go ("fallPoint", null, FIRST_X + SPACING * 2 - 2.9f, 1), 1, 2, true);
		}

		// The canvas in front: start, reset and menu, the bag's buttons, tutorials and popups.
		Canvas front = Build.UiCanvas ("CanvasFront", Build.Go ("root").transform);
		Transform f = front.transform;
		Transform panel = Build.UiRect ("Panel", f, 640, 360, 1280, 720);
		Button start = Build.Btn ("StageStartButton", panel, 540, -290, 160, 100);
		StartButton starter = start.gameObject.AddComponent<StartButton> ();
		starter.StageManager = manager;
		starter.StBtn = start;
		// It takes the same spot and size as the start button but starts inactive, so only start
		// shows at first.
		Button reset = Build.Btn ("ResetButton", panel, 540, -290, 160, 100);
		reset.gameObject.AddComponent<Animator> ();
		reset.gameObject.SetActive (false);
		Button menuBtn = Build.Btn ("MenuBtn", panel, 560, 290, 100, 80);
		Image menuBadge = Build.Img ("MenuBadge", menuBtn.transform, 40, 30, 30, 30);
		menuBadge.enabled = false;
		GameObject arrow = Build.Img ("Arrow", f, 1180, 200, 80, 80).gameObject;
		GameObject fieldSquare = Build.Img ("FieldSquare", f, 800, 300, 600, 300).gameObject;
		GameObject bagCircle = Build.Img ("BagCircle", f, 230, 80, 360, 140).gameObject;
		arrow.SetActive (false);
		fieldSquare.SetActive (false);
		bagCircle.SetActive (false);

		GameObject game = Build.Go ("GameManager");
		gameManager gm = game.AddComponent<gameManager> ();
		ResultPopUpManager result = game.AddComponent<ResultPopUpManager> ();
		// One click on start reaches both the StartButton and the gameManager, in the order these
		// listeners are added. The reset button reaches only gm.Reset.
		Build.Wire (start, starter.OnStageStart);
		Build.Wire (start, gm.SetRigidbody2D);
		Build.Wire (reset, gm.Reset);

		// Items parents the world bag to the camera, so the camera must already exist, as it does
		// from the start of Make.
		ItemManager items = Items (stage, f, camera);

		StageUIManager ui = manager.AddComponent<StageUIManager> ();
		ui.startBtn = start;
		ui.resetBtn = reset;
		ui.menuBtn = menuBtn;
		ui.arrow = arrow;
		ui.fieldSquare = fieldSquare;
		ui.bagCircle = bagCircle;

		// The tutorial of the first stages, and the panels after a clear and after the first miss.
		GameObject tutorial = null;
		// Only stages 1 to 5 build a tutorial panel. For later stages tutorial stays null, and
		// TalkPopUpManager receives null as tutorialSPanel.
		if (stage <= 5) {
			tutorial = Build.Panel ("TutorialSPanel", f, 640, 560, 1100, 200).gameObject;
			Text line = Build.Label ("TutorialText", tutorial.transform, 0, 0, "", 1000, 160);
			TextController text = line.gameObject.AddComponent<TextController> ();
			// The lines shown come from Tutorials at stage - 1. The start button, the arrow and
			// both highlight frames are handed over so the text can point at them.
			text.scenarios = Tutorials [stage - 1];
			text.parentPanel = tutorial;
			Build.Set (text, "uiText", line);
			text.taosuBtn = start;
			text.arrow = arrow;
			text.square = fieldSquare;
			text.square2 = bagCircle;
			text.tutorialID = TutorialIds [stage - 1];
		}
		if (stage == 1) {
			// The end panel exists on stage 1 only. The miss panel below is built on every stage,
			// and gm and talk share it.
			TutorialPanel ("TutorialEPanel", f, "Well done! Every stage is won the same way.");
		}
		gm.tutorialMissPanel = TutorialPanel ("TutorialMissPanel", f, "A miss: the hero met a monster still standing. Reset and try again.");

		TalkPopUpManager talk = manager.AddComponent<TalkPopUpManager> ();
		talk.talkPopUp = Build.Panel ("TalkPopUp", f, 640, 660, 400, 60, true);
		// Zero scale on x and y keeps the talk popup invisible until something scales it up.
		talk.talkPopUp.transform.localScale = new Vector3 (0, 0, 1);
		talk.description = Build.Label ("TalkDescription", talk.talkPopUp.transform, 0, 0, "Stage " + stage, 380, 50);
		// A button that covers the whole 1280 by 720 layout.
		talk.popUpTap = Build.Btn ("PopUpTap", f, 640, 360, 1280, 720);
		talk.arrow = arrow;
		talk.fieldSquare = fieldSquare;
		talk.bagCircle = bagCircle;
		talk.taosuBtn = start;
		talk.menuBtn = menuBtn;
		talk.resetBtn = reset;
		talk.tutorialSPanel = tutorial;
		talk.firstMissPanel = gm.tutorialMissPanel;

		MenuPopUpManager menu = manager.AddComponent<MenuPopUpManager> ();
		menu.popUpGuard = Build.Guard ("MenuGuard", f);
		menu.menuPopUp = Build.Panel ("MenuPopUp", f, 640, 360, 500, 400);
		Transform m = menu.menuPopUp.transform;
		menu.hintBtn = Build.Btn ("HintBtn", m, 0, 100);
		Image hintBadge = Build.Img ("HintBadge", menu.hintBtn.transform, 90, 30, 30, 30);
		hintBadge.enabled = false;
		menu.titleBackBtn = Build.Btn ("TitleBackBtn", m, 0, -20);
		menu.closeBtn = Build.Btn ("MenuCloseBtn", m, 0, -140);

		HintPopUpManager hint = manager.AddComponent<HintPopUpManager> ();
		hint.popUpGuard = Build.Guard ("HintGuard", f);
		hint.hintPopUp = Build.Panel ("HintPopUp", f, 640, 360, 1000, 600);
		Transform h = hint.hintPopUp.transform;
		hint.stageNo = Build.Label ("StageNo", h, 0, 250, "");
		// Three rows, 140 apart, at y 130, -10 and -150. label, description, playNum and blind are
		// indexed here, not created, so each must already be an array with at least three slots.
		for (int i = 0; i < 3; i++) {
			float y = 130 - 140 * i;
			hint.label [i] = Build.Label ("Label" + (i + 1), h, -400, y, "Hint " + (i + 1), 150, 50);
			hint.description [i] = Build.Label ("HintDescription" + (i + 1), h, 0, y, "", 600, 100);
			hint.playNum [i] = Build.Label ("PlayNum" + (i + 1), h, 400, y, "", 150, 50);
			hint.blind [i] = Build.Img ("Blind" + (i + 1), h, 0, y, 600, 100);
		}
		hint.hintBadge = hintBadge;
		hint.menuBadge = menuBadge;
		hint.closeBtn = Build.Btn ("HintCloseBtn", h, 0, -270, 160, 50);

		TitleBackPopUpManager back = manager.AddComponent<TitleBackPopUpManager> ();
		back.popUpGuard = Build.Guard ("TitleBackGuard", f);
		back.stageBackPopUp = Build.Panel ("TitleBackPopUp", f, 640, 360, 600, 300);
		Build.Label ("TitleBackText", back.stageBackPopUp.transform, 0, 60, "Back to the stage select?");
		back.yesBtn = Build.Btn ("TitleBackYesBtn", back.stageBackPopUp.transform, -120, -80);
		back.noBtn = Build.Btn ("TitleBackNoBtn", back.stageBackPopUp.transform, 120, -80);
		// The talk popup and the menu hold the same title-back button.
		talk.backBtn = menu.titleBackBtn;

		result.resultPopUp = Build.Panel ("ResultPopUp", f, 640, 360, 700, 400);
		Build.Label ("ResultText", result.resultPopUp.transform, 0, 100, "Stage clear!");
		result.nextBtn = Build.Btn ("NextBtn", result.resultPopUp.transform, 140, -100);
		result.retryBtn = Build.Btn ("RetryBtn", result.resultPopUp.transform, -140, -100);
		// talk also gets the result popup's two buttons, so it can act on them too.
		talk.nextBtn = result.nextBtn;
		talk.retryBtn = result.retryBtn;

		manager.AddComponent<BackKey> ();
		// Buttons and sound numbers are given in matching order: start goes with the first number
		// and result.retryBtn with the last, eleven of each.
		Build.Sounds (manager, new Button[] { start, reset, menuBtn, menu.hintBtn, menu.titleBackBtn, menu.closeBtn,
			hint.closeBtn, back.yesBtn, back.noBtn, result.nextBtn, result.retryBtn },
			new int[] { 0, 1, 1, 39, 39, 39, 39, 18, 39, 39, 21 });

		Build.Go ("ZucksBanner").AddComponent<ZucksAdStartShowRelativeBanner> ();
		Build.Touches ();
	}

	// A panel that shows its bar after a while; the bar closes it.
	static GameObject TutorialPanel (string name, Transform canvas, string text) {
		// Every tutorial panel is built the same way: a TutorialPanel component, a text label and
		// a hidden bar.
		GameObject panel = Build.Panel (name, canvas, 640, 360, 900, 300).gameObject;
		panel.AddComponent<TutorialPanel> ();
		Build.Label (name + "Text", panel.transform, 0, 50, text, 850, 120);
		Button bar = Build.Btn ("TutorialBar", panel.transform, 0, -100, 300, 60);
		// The bar starts inactive. When clicked, it hides the whole panel through the captured
		// panel variable.
		bar.gameObject.SetActive (false);
		Build.Wire (bar, () => panel.SetActive (false));
		return panel;
	}

	// The hero, walking right along the ground from x 0.
	static GameObject Hero (GameObject manager) {
		// Scaled 1 by 2 at y 1, the hero spans y 0 to 2, so it stands on the ground's top at 0.
		GameObject hero = Build.Thing ("Hero", null, 0, 1, 1, 2);
		hero.tag = "Player";
		Build.Body (hero);
		Build.Box (hero, 1, 1, true);
		// The edge sits 0.55 right of the hero's centre, just past the unit box's half-width of
		// 0.5. It runs from -0.45 to 0.45, making a front face slightly shorter than the box.
		EdgeCollider2D front = hero.AddComponent<EdgeCollider2D> ();
		front.points = new Vector2[] { new Vector2 (0.55f, -0.45f), new Vector2 (0.55f, 0.45f) };
		Animator animator = hero.AddComponent<Animator> ();
		Build.Go ("throwPoint", hero.transform, 0.5f, 0.25f);
		HeroAction action = hero.AddComponent<HeroAction> ();
		HeroAnimationController anim = hero.AddComponent<HeroAnimationController> ();
		anim.HeroAnimator = animator;
		anim.StageManager = manager;
		anim.heroAction = action;
		hero.AddComponent<HeroClips> ();

		// The sword, the last shot and the winning effect are each built once at the origin and
		// turned into prefabs. HeroAction keeps the prefabs, not these scene objects.
		GameObject sword = Build.Thing ("sword", null, 0, 0, 0.2f, 1);
		Build.Body (sword, false);
		Build.Box (sword, 1, 1);
		sword.AddComponent<swordThrow> ();
		action.sword = Build.Prefab (sword);
		GameObject shot = Build.Thing ("lastShooting", null, 0, 0, 0.3f, 1.5f);
		// Build.Body returns the Rigidbody2D. Setting its gravity to zero keeps the last shot from
		// falling.
		Build.Body (shot, false).gravityScale = 0;
		Build.Box (shot, 1, 1, true);
		shot.AddComponent<lastAttack> ();
		action.lastShooting = Build.Prefab (shot);
		GameObject winning = Build.Thing ("MonsterWinning", null, 0, 0);
		winning.AddComponent<Animator> ();
		action.MonsterWinning = Build.Prefab (winning);
		return hero;
	}

	// The bag's buttons with their counts, the world stock icons beside them and the placeable items.
	static ItemManager Items (int stage, Transform canvas, GameObject camera) {
		// Stages 1 to 5 take their row of Bags: stage 3 gets one stick and one ball, and stage 5
		// gets one of each. Every later stage gets two sticks, one ball and one spear.
		int[] bag = stage <= Bags.Length ? Bags [stage - 1] : new int[] { 2, 1, 1 };
		ItemManager items = Build.Go ("ItemManager").AddComponent<ItemManager> ();
		items.Item = Build.Go ("Items");
		items.ItemStickCount = bag [0];
		items.ItemBallCount = bag [1];
		items.ItemSpearCount = bag [2];
		// The three bag buttons stand 120 apart, at x 110, 230 and 350, all at y 80.
		items.ItemStick = BagButton ("StickBtn", canvas, 110);
		items.ItemBall = BagButton ("BallBtn", canvas, 230);
		items.ItemSpear = BagButton ("SpearBtn", canvas, 350);
		// The spear is 0.2 by 2.5, longer and thinner than the 0.3 by 1.5 stick. The ball ignores
		// w and h.
		items.ShortStick = Item ("ShortStick", false, 0.3f, 1.5f);
		items.ShortBall = Item ("ShortBall", true, 0, 0);
		items.ShortSpear = Item ("ShortSpear", false, 0.2f, 2.5f);
		items.StickIllusion = Build.Prefab (Build.Thing ("StickIllusion", null, 0, 0));
		items.BallIllusion = Build.Prefab (Build.Thing ("BallIllusion", null, 0, 0));
		items.SpearIllusion = Build.Prefab (Build.Thing ("SpearIllusion", null, 0, 0));

		// ItemMove keeps each icon at its button's offset on screen.
		foreach (string name in new string[] { "ItemShortStick", "ItemBall", "ItemSpear" }) {
			GameObject icon = Build.Thing (name, null, 0, 0);
			Build.Box (icon, 1, 1, true);
			ItemMove move = icon.AddComponent<ItemMove> ();
			move.ShortStickBtn = items.ItemStick;
			move.ShortBallBtn = items.ItemBall;
			move.ShortSpearBtn = items.ItemSpear;
		}
		// The bag in the world rides with the camera; dropping an item on it puts the item back.
		GameObject bagObject = Build.Thing ("Bag", camera.transform, 2.2f, 1.1f);
		// This overwrites the position given to Thing in order to add z 10, which puts the bag ten
		// units along the camera's local z. Its x and y stay 2.2 and 1.1.
		bagObject.transform.localPosition = new Vector3 (2.2f, 1.1f, 10);
		items.itemEntry = Build.Circle (bagObject, 1.2f, true);
		// The entry is a trigger circle of radius 1.2 and starts disabled.
		items.itemEntry.enabled = false;
		return items;
	}

	static Button BagButton (string name, Transform canvas, float x) {
		Button b = Build.Btn (name, canvas, x, 80, 100, 100);
		Build.Img ("Image", b.transform, 35, -35, 40, 40);
		return b;
	}

	// A placeable item: the body and its colliders, the put marks and the point that others snap to.
	static GameObject Item (string name, bool ball, float w, float h) {
		GameObject go = Build.Thing (name, null, 0, 0);
		go.tag = "Item";
		Build.Body (go).gravityScale = 0;
		if (ball) {
			// Each item gets a solid shape and a smaller trigger inside it. The ball has circles
			// of 0.4 and 0.3. The stick has boxes of 0.3 by 1.5 and 0.18 by 1.3.
			Build.Circle (go, 0.4f);
			Build.Circle (go, 0.3f, true);
		} else {
			Build.Box (go, w, h);
			Build.Box (go, w * 0.6f, h - 0.2f, true);
		}
		foreach (string mark in new string[] { "Circle", "Cross", "Niya" }) {
			// All three marks sit at local -1, 2. Niya is hidden next, so only Circle and Cross
			// start active.
			Build.Thing (mark, go.transform, -1, 2);
		}
		go.transform.FindChild ("Niya").gameObject.SetActive (false);
		// The snap point sits on the item's top: 0.4 up for the ball (its radius), 0.75 for the
		// stick and 1.25 for the spear.
		Build.Go ("ItemSettingPoint", go.transform, 0, ball ? 0.4f : h / 2);
		ItemBehavior behavior;
		if (ball) {
			behavior = go.AddComponent<ballActive> ();
			go.AddComponent<ShortBalls> ();
		} else {
			behavior = go.AddComponent<StickActive> ();
			// Any non-ball item not named ShortStick gets ShortSpears.
			if (name == "ShortStick") {
				go.AddComponent<ShortSticks> ();
			} else {
				go.AddComponent<ShortSpears> ();
			}
		}
		// ballActive and StickActive are both assigned to an ItemBehavior, so speed 20 is set
		// through the base type on either one.
		behavior.speed = 20;
		go.AddComponent<ColFlag> ();
		// Item returns the prefab, and ItemManager holds that.
		return Build.Prefab (go);
	}

	// A coin: touched during the run by an item or a monster, it is kept for the stage.
	static void Coin (int id, float x) {
		GameObject coin = Build.Thing ("Coin" + (id + 1), null, x, 5);
		coin.tag = "FieldCoin";
		Build.Circle (coin, 0.5f, true);
		// coinID is 0, 1 or 2, from the loop in Make.
		coin.AddComponent<getCoin> ().coinID = id;
		coin.AddComponent<FieldCoin> ();
		Build.Go ("CoinEffect", coin.transform).AddComponent<ParticleSystem> ().playOnAwake = false;
	}

	// A flag on a pole: an item or the Field touching the flag makes it fly once the pole is loose.
	static void FlagPole (float x) {
		// The pole is 3 high and centred at 1.5, so it spans the ground's top at 0 up to 3. Its
		// edge runs up the middle, from just above the bottom to the top.
		GameObject pole = Build.Thing ("flagPole", null, x, 1.5f, 0.2f, 3);
		pole.tag = "fieldObject";
		Build.Body (pole, false);
		pole.AddComponent<EdgeCollider2D> ().points = new Vector2[] { new Vector2 (0, -0.48f), new Vector2 (0, 0.5f) };
		pole.AddComponent<antennaBaseSE> ();
		GameObject flag = Build.Thing ("Flag", null, x + 0.5f, 2.6f, 0.8f, 0.5f);
		// Passing true keeps the flag's world spot at x + 0.5 and y 2.6, near the pole's top.
		flag.transform.SetParent (pole.transform, true);
		Build.Body (flag);
		Build.Box (flag, 1, 1, true);
		// The flag has two triggers: the box and a polygon.
		flag.AddComponent<PolygonCollider2D> ().isTrigger = true;
		flag.AddComponent<FlagBehavior> ();
	}

	// A seesaw in the air: its wing turns loose at the start.
	static void WoodBar (float x) {
		// The bar spans y 3.25 to 4.75. The wing is 4 wide at y 5 and lies across just above it,
		// then becomes the bar's child.
		GameObject bar = Build.Thing ("woodBar", null, x, 4, 0.4f, 1.5f);
		bar.tag = "fieldObject";
		Build.Body (bar);
		Build.Box (bar, 1, 1);
		bar.AddComponent<woodBarSound> ();
		GameObject wing = Build.Thing ("wing", null, x, 5, 4, 0.3f);
		wing.transform.SetParent (bar.transform, true);
		wing.tag = "fieldObject";
		Build.Body (wing);
		Build.Box (wing, 1, 1);
	}

	/// <summary>
	/// x and y are world coordinates. SetParent with true keeps them, so a part lands where it is
	/// placed, whatever the parent's position.
	/// </summary>
	static GameObject Part (string name, Transform parent, float x, float y, float sx, float sy, bool trigger = false) {
		GameObject go = Build.Thing (name, null, x, y, sx, sy);
		go.transform.SetParent (parent, true);
		go.tag = "monster";
		Build.Box (go, 1, 1, trigger);
		return go;
	}

	// One monster of a kind, named kind + number, standing on the ground at x.
	static void Monster (string kind, int n, float x, GameObject manager) {
		GameObject go;
		MonsterBehavior mb;
		switch (kind) {
		case "Square":
			go = Build.Thing ("Square" + n, null, x, 1, 1, 2);
			Build.Box (go, 1, 1);
			Build.Box (go, 0.9f, 0.9f, true);
			mb = go.AddComponent<SquareMonsterBehavior> ();
			// Square and Stick are the only kinds that set ItemSettingPermission here. Both get a
			// snap point at local y 0.5, the top of their unit box.
			mb.ItemSettingPermission = true;
			Build.Go ("ItemSettingPoint", go.transform, 0, 0.5f);
			break;
		case "Stick":
			go = Build.Thing ("Stick" + n, null, x, 1.5f, 0.5f, 3);
			Build.Box (go, 1, 1);
			mb = go.AddComponent<StickMonsterBehavior> ();
			mb.ItemSettingPermission = true;
			Build.Go ("ItemSettingPoint", go.transform, 0, 0.5f);
			break;
		case "Triangle":
			go = Build.Thing ("Triangle" + n, null, x, 1, 2, 2);
			Build.Box (go, 1, 1);
			mb = go.AddComponent<TriangleMonsterBehavior> ();
			break;
		case "Flying":
			go = Build.Thing ("Flying" + n, null, x, 3, 1, 1);
			Build.Box (go, 1, 1);
			mb = go.AddComponent<FlyingMonsterBehavior> ();
			foreach (float side in new float[] { -0.9f, 0.9f }) {
				GameObject wing = Build.Thing (side < 0 ? "LeftWing" : "RightWing", null, x + side, 3, 0.6f, 0.3f);
				wing.transform.SetParent (go.transform, true);
				// The body gets one WheelJoint2D per wing. Each joint is connected to that wing's
				// Rigidbody2D with its motor turned on.
				WheelJoint2D joint = go.AddComponent<WheelJoint2D> ();
				joint.connectedBody = Build.Body (wing);
				joint.useMotor = true;
			}
			break;
		case "wheelGear":
			go = Build.Thing ("wheelGear" + n, null, x, 1.5f, 3, 3);
			Build.Circle (go, 0.5f);
			mb = go.AddComponent<WheelgearMonsterBehavior> ();
			break;
		case "TwoLegBoss":
			// The boss root is an empty object at y 0. The legs span y 0 to 2.5 and the body 2.75
			// to 4.25, all in world terms.
			go = Build.Go ("TwoLegBoss" + n, null, x, 0);
			Part ("Body", go.transform, x, 3.5f, 2, 1.5f);
			Part ("RightLeg", go.transform, x + 0.6f, 1.25f, 0.4f, 2.5f);
			Part ("LeftLeg", go.transform, x - 0.6f, 1.25f, 0.4f, 2.5f);
			// This goes over direct children only, which at this point are exactly the three
			// parts.
			foreach (Transform part in go.transform) {
				part.gameObject.AddComponent<GeneralMonsterSE> ();
				Build.Body (part.gameObject);
			}
			mb = go.AddComponent<TwoLegBossBehavior> ();
			break;
		case "PolygonBoss":
			go = Build.Thing ("PolygonBoss" + n, null, x, 1.5f, 3, 3);
			Build.Box (go, 1, 1);
			Build.Box (go, 0.95f, 0.95f, true);
			mb = go.AddComponent<PolygonBossBehavior> ();
			break;
		case "Cannon":
			go = Build.Thing ("Cannon" + n, null, x, 0.75f, 2, 1.5f);
			Build.Box (go, 1, 1);
			CannonBehavior cannon = go.AddComponent<CannonBehavior> ();
			cannon.Gun = Build.Go ("Gun", null, x + 1, 1.25f);
			cannon.Gun.transform.SetParent (go.transform, true);
			// The stopper sits above the cannon, at y 4. It is retagged Stopper after Part tags it
			// monster, and gets its own body and a plain MonsterBehavior.
			cannon.cannonStopper = Part ("Stopper", go.transform, x, 4, 0.5f, 0.5f);
			cannon.cannonStopper.tag = "Stopper";
			Build.Body (cannon.cannonStopper);
			cannon.cannonStopper.AddComponent<MonsterBehavior> ();
			// The bullet is built at the origin and kept only as the cannon's prefab.
			GameObject bullet = Build.Thing ("Bullet", null, 0, 0, 0.4f, 0.4f);
			bullet.tag = "fieldObject";
			Build.Body (bullet, false);
			Build.Circle (bullet, 0.5f);
			bullet.AddComponent<Bullet> ().deathSprite = Build.Art ("BulletDead");
			cannon.BulletPrefab = Build.Prefab (bullet);
			mb = cannon;
			break;
		case "elevator":
			go = Build.Go ("elevator" + n, null, x, 0);
			Part ("elevatorHead", go.transform, x, 2.5f, 1, 1);
			// The head is solid; the body is a trigger.
			Part ("elevatorBody", go.transform, x, 1, 1, 2, true);
			mb = go.AddComponent<ElevatorMonsterBehavior> ();
			break;
		case "Antenna":
			// Its segments slide out one by one once the base tips over.
			go = Build.Go ("Antenna" + n, null, x, 0);
			string[] parts = { "AntennaBase", "AntennaBody1", "AntennaBody2", "AntennaHead" };
			for (int i = 0; i < parts.Length; i++) {
				// The parts are stacked one unit apart, at y 0.5, 1.5, 2.5 and 3.5. Only the
				// base's collider starts enabled, and the head alone gets no slider joint or
				// motor.
				GameObject part = Part (parts [i], go.transform, x, 0.5f + i, 1, 1);
				Build.Body (part);
				part.GetComponent<BoxCollider2D> ().enabled = i == 0;
				if (i < 3) {
					part.AddComponent<SliderJoint2D> ();
					part.AddComponent<SliderMotor> ();
				}
			}
			go.transform.FindChild ("AntennaBase").gameObject.AddComponent<antennaBaseSE> ();
			Build.Go ("ItemSettingPoint", go.transform, 0, 4);
			mb = go.AddComponent<AntennaMonsterBehavior> ();
			break;
		case "Cup":
			go = Build.Thing ("Cup" + n, null, x, 0.75f, 2, 1.5f);
			for (int i = 0; i < 20; i++) {
				// Twenty balls in four rows of five. Column i % 5 steps x by 0.4 from x - 0.8, and
				// row i / 5 steps y by 0.3 from 1.7. Ball 8 (i = 7) lands at x, y 2.0.
				GameObject ball = Build.Thing ("LittleBall" + (i + 1), null, x - 0.8f + 0.4f * (i % 5), 1.7f + 0.3f * (i / 5), 0.2f, 0.2f);
				ball.transform.SetParent (go.transform, true);
				Build.Body (ball);
				Build.Circle (ball, 0.5f);
			}
			Build.Box (go, 1, 1);
			mb = go.AddComponent<CupMonsterBehavior> ();
			break;
		default:
			// The last boss, brought down by the hero's last shot after the final fall point.
			go = Build.Thing ("lastBoss", null, x, 2, 3, 4);
			Build.Box (go, 1, 1);
			go.AddComponent<Animator> ();
			kingBehavior king = go.AddComponent<kingBehavior> ();
			king.stageManager = manager;
			Part ("KingHead", go.transform, x, 4.75f, 1.5f, 1.5f);
			// The final fall point stands seven left of the King: x 13 on stage 20, where the King
			// is at 20.
			Build.Box (Build.Go ("finalFallPoint", null, x - 7, 1), 1, 2, true);
			mb = king;
			break;
		}
		// Every kind's root ends tagged monster, including Cannon, whose stopper alone keeps its
		// own tag.
		go.tag = "monster";
		// A root that already has a Rigidbody2D keeps it, and every root without one gets one
		// here.
		if (go.GetComponent<Rigidbody2D> () == null) {
			Build.Body (go);
		}
		// Every monster gets the same dead and winning faces.
		mb.deadSprite = Build.Art ("DeadFace");
		mb.winningSprite = Build.Art ("WinningFace");
	}
}
