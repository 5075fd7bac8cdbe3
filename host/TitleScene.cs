// host: the start that does the engine's part — the Title scene, with the objects that live on from it.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Builds the title scene: title buttons, popups and the start transition. The last step creates
/// the managers that live on past it.
/// </summary>
static class TitleScene {

	public static void Make () {
		Build.MainCamera (0, 0, 5);
		Build.Events ();
		Canvas canvas = Build.UiCanvas ("Canvas");
		Transform c = canvas.transform;
		Build.Img ("TitleBG", c, 640, 360, 1280, 720).gameObject.AddComponent<TitleBG> ();

		GameObject owner = Build.Go ("TitleManager");
		TitleManager title = owner.AddComponent<TitleManager> ();
		TitleUIManager ui = owner.AddComponent<TitleUIManager> ();
		ui.canvas = canvas;
		ui.titleLogoBtn = Build.Btn ("TitleLogoBtn", c, 640, 480, 640, 240);
		Build.Img ("GameStartImage", c, 640, 290, 400, 60).gameObject.AddComponent<Animator> ();
		ui.gameStartBtn = Build.Btn ("GameStartBtn", c, 640, 200, 320, 90);
		// ButtonMinimize is given the start button and its RectTransform, which it takes from the
		// button itself.
		ButtonMinimize minimize = ui.gameStartBtn.gameObject.AddComponent<ButtonMinimize> ();
		minimize.rect = (RectTransform)ui.gameStartBtn.transform;
		minimize.button = ui.gameStartBtn;
		ui.googlePlusBtn = Build.Btn ("GooglePlusBtn", c, 80, 660, 100, 80);
		ui.achievementBtn = Build.Btn ("AchievementBtn", c, 190, 660, 100, 80);
		ui.zukanBtn = Build.Btn ("ZukanBtn", c, 1090, 660, 100, 80);
		ui.optionBtn = Build.Btn ("OptionBtn", c, 1200, 660, 100, 80);
		ui.idViewer = Build.Label ("IdViewer", c, 200, 30, "", 300, 40);
		ui.versionViewer = Build.Label ("VersionViewer", c, 1130, 30, "", 200, 40);

		// The server's links, to the one server manager that lives on.
		Button review = Build.Btn ("ReviewBtn", c, 480, 70, 140, 50);
		Button copyRight = Build.Btn ("CopyRightBtn", c, 640, 70, 140, 50);
		Button kiyaku = Build.Btn ("KiyakuBtn", c, 800, 70, 140, 50);
		// The lambdas read dominoServerManager.Instance only when clicked. That manager is created
		// later in Make, by Persistent, so looking it up at build time would come too early.
		Build.Wire (review, () => dominoServerManager.Instance.PushReviewButton ());
		Build.Wire (copyRight, () => dominoServerManager.Instance.CopyRightDisplay ());
		Build.Wire (kiyaku, () => dominoServerManager.Instance.KiyakuDisplay ());

		// The test scene's door.
		kamTestManager kam = owner.AddComponent<kamTestManager> ();
		// KamTestBtn calls kam.toKamTEST.
		Build.Wire (Build.Btn ("KamTestBtn", c, 1200, 160, 100, 60), kam.toKamTEST);

		OptionPopUpManager option = Build.OptionPopUp (owner, c);

		ZukanPopUpManager zukan = owner.AddComponent<ZukanPopUpManager> ();
		zukan.popUpGuard = Build.Guard ("ZukanGuard", c);
		zukan.zukanPopUp = Build.Panel ("ZukanPopUp", c, 640, 360, 900, 600);
		Transform z = zukan.zukanPopUp.transform;
		zukan.zukanNo = Build.Label ("ZukanNo", z, 0, 250, "");
		zukan.dominoImage = Build.UiRect ("DominoImage", z, -200, 40, 300, 300).gameObject.AddComponent<RawImage> ();
		zukan.dominoName = Build.Label ("DominoName", z, 200, 150, "");
		zukan.description = Build.Label ("ZukanDescription", z, 200, 0, "", 450, 250);
		zukan.closeBtn = Build.Btn ("ZukanCloseBtn", z, 0, -250, 160, 60);
		zukan.modoruBtn = Build.Btn ("ZukanModoruBtn", z, -400, 0, 80, 120);
		zukan.susumuBtn = Build.Btn ("ZukanSusumuBtn", z, 400, 0, 80, 120);

		GameEndPopUpManager gameEnd = owner.AddComponent<GameEndPopUpManager> ();
		gameEnd.popUpGuard = Build.Guard ("GameEndGuard", c);
		gameEnd.gameEndPopUp = Build.Panel ("GameEndPopUp", c, 640, 360, 600, 300);
		Build.Label ("GameEndText", gameEnd.gameEndPopUp.transform, 0, 60, "Quit the game?");
		gameEnd.yesBtn = Build.Btn ("GameEndYesBtn", gameEnd.gameEndPopUp.transform, -120, -80);
		gameEnd.noBtn = Build.Btn ("GameEndNoBtn", gameEnd.gameEndPopUp.transform, 120, -80);

		// The start animation's transition loads the stage select when it completes.
		title.transition = Build.UiRect ("TitleTransition", c, 640, 360, 1280, 720).gameObject.AddComponent<EMTransition> ();
		// The RawImage is added after the transition component, on the same full-screen object.
		title.transition.gameObject.AddComponent<RawImage> ();
		title.transition.onTransitionComplete.AddListener (title.OnTransitionComplete);

		owner.AddComponent<BackKey> ();
		// Seventeen buttons and seventeen sound numbers, given in matching order. The three link
		// buttons at the end all take the same number.
		Build.Sounds (owner, new Button[] { ui.titleLogoBtn, ui.gameStartBtn, ui.optionBtn, ui.zukanBtn, ui.googlePlusBtn,
			ui.achievementBtn, option.soundOnBtn, option.soundOffBtn, option.closeBtn, zukan.closeBtn, zukan.modoruBtn,
			zukan.susumuBtn, gameEnd.yesBtn, gameEnd.noBtn, review, copyRight, kiyaku },
			new int[] { 0, 0, 1, 1, 1, 1, 17, 17, 21, 21, 24, 25, 18, 21, 1, 1, 1 });

		Build.Go ("ZucksBanner").AddComponent<ZucksAdStartShowBanner> ();
		Build.Touches ();
		// Persistent runs last. DominoAchievement needs the Google+ button, which only exists once
		// the title buttons are built.
		Persistent (ui.googlePlusBtn);
	}

	// The managers that Title holds and that keep themselves across scenes (a later copy leaves).
	static void Persistent (Button googlePlusBtn) {
		GameObject server = Build.Go ("dominoServerManager");
		dominoServerManager manager = server.AddComponent<dominoServerManager> ();
		// The maintenance canvas is a child of the server object, so it goes wherever that object
		// goes. It starts inactive.
		Canvas maintenance = Build.UiCanvas ("MaintenanceCanvas", server.transform);
		maintenance.gameObject.SetActive (false);
		manager.maintenanceCanvas = maintenance;
		Transform m = maintenance.transform;
		Build.Img ("MaintenancePanel", m, 640, 360, 900, 500);
		manager.resultMassage = Build.Label ("ResultMassage", m, 640, 440, "", 800, 160);
		manager.Yes = Build.Btn ("MaintenanceYesBtn", m, 500, 220);
		manager.No = Build.Btn ("MaintenanceNoBtn", m, 780, 220);
		manager.Modoru = Build.Btn ("MaintenanceModoruBtn", m, 640, 220);

		Build.Go ("DominoAchievement").AddComponent<DominoAchievement> ().googlePlusBtn = googlePlusBtn;
		Build.Go ("DominoManager").AddComponent<DominoManager> ();
		Build.Go ("SoundManager").AddComponent<SoundManager> ();

		GameObject sound = Build.Go ("SampleSoundManager");
		SampleSoundManager sample = sound.AddComponent<SampleSoundManager> ();
		// Fifty sound effects, se0 to se49, and seven tracks, bgm0 to bgm6. Each array is filled
		// by name in index order.
		sample.se = new AudioClip[50];
		for (int i = 0; i < sample.se.Length; i++) {
			sample.se [i] = Build.Clip ("se" + i);
		}
		sample.bgm = new AudioClip[7];
		for (int i = 0; i < sample.bgm.Length; i++) {
			sample.bgm [i] = Build.Clip ("bgm" + i);
		}
		// Effects and music get separate AudioSources on the same object.
		sample.seSource = sound.AddComponent<AudioSource> ();
		sample.bgmSource = sound.AddComponent<AudioSource> ();
	}
}
