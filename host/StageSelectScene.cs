// host: the start that does the engine's part — the StageSelect scene: four areas of five stage buttons.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Builds the stage select scene. Four areas hold five stage buttons each, and the arrow buttons,
/// clouds and walking character are handed to the scrolling and popup managers.
/// </summary>
static class StageSelectScene {

	/// <summary>
	/// Area a is centred at AREA_WIDTH * a + 500, which gives x 500, 1500, 2500 and 3500.
	/// </summary>
	public const int AREA_WIDTH = 1000;

	public static void Make () {
		GameObject camera = Build.MainCamera (0, 0, 5);
		s_cameraControl scroll = camera.AddComponent<s_cameraControl> ();
		Build.Events ();
		// Its Awake keeps it (and the stage statics it reloads) across scenes.
		Build.Go ("StageSelectData").AddComponent<StageSelectManager> ();

		Canvas canvas = Build.UiCanvas ("Canvas");
		Transform c = canvas.transform;
		scroll.canvasScaler = canvas.GetComponent<CanvasScaler> ();
		GameObject owner = Build.Go ("StageSelectManager");
		ScrollStageSelectManager walk = owner.AddComponent<ScrollStageSelectManager> ();
		StageSelectPopUpManager popUp = owner.AddComponent<StageSelectPopUpManager> ();
		StageSelectUIManager ui = owner.AddComponent<StageSelectUIManager> ();

		// The clouds drift behind the areas.
		Transform clouds = Build.UiRect ("CloudBase", c, 0, 0, 0, 0);
		for (int i = 0; i < 3; i++) {
			// Three clouds sit at x 300, 700 and 1100, with follow rates 0.3, 0.5 and 0.7, so each
			// follows more than the one before.
			Build.Img ("Cloud" + (i + 1), clouds, 300 + 400 * i, 600, 200, 80).gameObject.AddComponent<CloudGameObject> ().followRate = 0.3f + 0.2f * i;
		}
		scroll.cloudBase = clouds;

		// The areas scroll sideways as one; each stage button sits in its area.
		Transform areaBase = Build.UiRect ("AreaBase", c, 0, 0, 0, 0);
		scroll.areaBase = areaBase.gameObject;
		CanvasRenderer tapGuard = Build.Panel ("TapGuard", c, 640, 360, 1280, 720);
		GameObject stars = Build.Img ("Stars", null, 0, 0, 120, 120).gameObject;
		stars.AddComponent<Stars> ();
		ClipEvents.Add (stars, 1.5f, "Destroy");
		Build.Prefab (stars);
		// The animator is created before the stage-button loop, because every StageBtn takes it.
		Animator susumuAnimator = null;
		Button[] stageBtns = new Button[20];
		for (int a = 0; a < 4; a++) {
			CanvasRenderer area = Build.Panel ("Area" + (a + 1), areaBase, AREA_WIDTH * a + AREA_WIDTH / 2, 360, AREA_WIDTH, 720, true);
			walk.area.Add (area);
			// The area and startNum lists must already exist. startNum holds each area's first
			// stage: 1, 6, 11 and 16.
			walk.startNum.Add (a * 5 + 1);
			if (a == 0) {
				scroll.firstArea = (RectTransform)area.transform;
			}
		}
		Button susumu = Build.Btn ("SusumuBtn", c, 1220, 360, 80, 160);
		Button modoru = Build.Btn ("ModoruBtn", c, 60, 360, 80, 160);
		susumuAnimator = susumu.gameObject.AddComponent<Animator> ();
		for (int i = 0; i < 20; i++) {
			// i / 5 picks the area. Within it, buttons step 200 apart from x -400 to 400 and
			// alternate between y -100 and 100. Stage 8 (i = 7) sits in area 2 at x 0, y 100.
			Transform area = walk.area [i / 5].transform;
			Button b = Build.Btn ("Stg" + (i + 1) + "Btn", area, -400 + 200 * (i % 5), i % 2 == 0 ? -100 : 100, 120, 120);
			StageBtn stage = b.gameObject.AddComponent<StageBtn> ();
			stage.stageId = i + 1;
			stage.areaId = i / 5 + 1;
			stage.susumuBtn = susumuAnimator;
			stage.stars = stars;
			stage.tapGuard = tapGuard;
			stage.stageSelectManager = owner;
			Build.Wire (b, stage.MoveStage);
			stageBtns [i] = b;
		}
		walk.character = Build.Panel ("Character", areaBase, 0, 0, 100, 100, true);
		walk.character.gameObject.AddComponent<Animator> ();
		walk.sCamera = scroll;
		walk.mountL = Build.Img ("MountL", c, 100, 120, 200, 240);
		walk.mountR = Build.Img ("MountR", c, 1180, 120, 200, 240);
		walk.guardPanel = Build.Panel ("GuardPanel", c, 640, 360, 1280, 720);
		Build.Img ("StageSelectArrow", c, 200, 200, 80, 80).gameObject.AddComponent<StageSelectArrow> ();

		// The arrows scroll while held.
		susumuEvent right = susumu.gameObject.AddComponent<susumuEvent> ();
		modoruEvent left = modoru.gameObject.AddComponent<modoruEvent> ();
		right.sCamera = scroll;
		left.sCamera = scroll;
		// Each arrow gets a pointer-down and a pointer-up handler, so scrolling runs from press to
		// release.
		Build.Trigger (susumu.gameObject, EventTriggerType.PointerDown, right.Down);
		Build.Trigger (susumu.gameObject, EventTriggerType.PointerUp, right.Up);
		Build.Trigger (modoru.gameObject, EventTriggerType.PointerDown, left.Down);
		Build.Trigger (modoru.gameObject, EventTriggerType.PointerUp, left.Up);
		scroll.susumu = susumu.gameObject;
		scroll.modoru = modoru.gameObject;

		ui.optionBtn = Build.Btn ("OptionBtn", c, 1200, 660, 100, 80);
		ui.titleBackBtn = Build.Btn ("TitleBackBtn", c, 80, 660, 100, 80);
		ui.recBtn = Build.Btn ("RecBtn", c, 1090, 660, 100, 80);
		ui.saveDataDeleteBtn = Build.Btn ("SaveDataDeleteBtn", c, 400, 40, 160, 50);
		ui.releaseBtn = Build.Btn ("ReleaseBtn", c, 600, 40, 160, 50);
		scroll.optionBtnStatus = ui.optionBtn.gameObject.AddComponent<ButtonStatus> ();
		scroll.titleBackBtnStatus = ui.titleBackBtn.gameObject.AddComponent<ButtonStatus> ();

		// The stage popup: number, coins, enter and cancel.
		popUp.popUpGuard = Build.Guard ("StagePopUpGuard", c);
		popUp.stageSelectPopUp = Build.Panel ("StageSelectPopUp", c, 640, 360, 700, 480);
		Transform p = popUp.stageSelectPopUp.transform;
		popUp.digitTen = Build.Img ("DigitTen", p, -40, 120, 80, 120);
		popUp.digitOne = Build.Img ("DigitOne", p, 40, 120, 80, 120);
		popUp.enterBtn = Build.Btn ("EnterBtn", p, 140, -200);
		popUp.cancelBtn = Build.Btn ("CancelBtn", p, -140, -200);
		popUp.coin = Build.Prefab (Build.Img ("Coin", null, 0, 0, 80, 80).gameObject);
		popUp.disCoin = Build.Prefab (Build.Img ("DisCoin", null, 0, 0, 80, 80).gameObject);

		OptionPopUpManager option = Build.OptionPopUp (owner, c);

		RecPopUpManager rec = owner.AddComponent<RecPopUpManager> ();
		rec.popUpGuard = Build.Guard ("RecGuard", c);
		rec.recPopUp = Build.Panel ("RecPopUp", c, 640, 360, 600, 300);
		Build.Label ("RecText", rec.recPopUp.transform, 0, 60, "Record your play?");
		rec.yesBtn = Build.Btn ("RecYesBtn", rec.recPopUp.transform, -120, -80);
		rec.noBtn = Build.Btn ("RecNoBtn", rec.recPopUp.transform, 120, -80);

		// The in-transition plays by itself; the out-transition loads the chosen stage.
		EMTransition transitionIn = Transition ("TransitionIn", c, true);
		transitionIn.onTransitionComplete.AddListener (walk.OnTransitionComplete);
		walk.transitionArea1 = transitionIn;
		popUp.transitionIn = transitionIn;
		popUp.transitionOut = Transition ("TransitionOut", c, false);
		popUp.transitionOut.onTransitionComplete.AddListener (popUp.OnTransitionComplete);

		owner.AddComponent<BackKey> ();
		// Ten fixed buttons come first and take their own sound numbers in matching order. The
		// twenty stage buttons are appended after them.
		Button[] buttons = new Button[] { ui.optionBtn, ui.titleBackBtn, ui.recBtn, popUp.enterBtn, popUp.cancelBtn,
			option.soundOnBtn, option.soundOffBtn, option.closeBtn, rec.yesBtn, rec.noBtn };
		Button[] all = new Button[buttons.Length + stageBtns.Length];
		buttons.CopyTo (all, 0);
		stageBtns.CopyTo (all, buttons.Length);
		int[] ids = new int[all.Length];
		new int[] { 1, 21, 1, 0, 21, 17, 17, 21, 18, 21 }.CopyTo (ids, 0);
		// Every stage button, from index 10 to 29, gets the same sound number, 17.
		for (int i = buttons.Length; i < ids.Length; i++) {
			ids [i] = 17;
		}
		Build.Sounds (owner, all, ids);

		Build.Go ("ZucksInterstitial").AddComponent<ZucksAdStartShowInterstitial> ();
		Build.Touches ();
	}

	/// <summary>
	/// playing controls both the RawImage and playOnStart. The in-transition is built visible and
	/// playing; the out-transition is built hidden and idle.
	/// </summary>
	static EMTransition Transition (string name, Transform canvas, bool playing) {
		GameObject go = Build.UiRect (name, canvas, 640, 360, 1280, 720).gameObject;
		go.AddComponent<RawImage> ().enabled = playing;
		EMTransition t = go.AddComponent<EMTransition> ();
		t.playOnStart = playing;
		return t;
	}
}
