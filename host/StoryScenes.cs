// host: the start that does the engine's part — the opening, the ending and the test scene.
using UnityEngine;
using UnityEngine.UI;

static class StoryScenes {

	// The opening: the story rises, then a tap goes to stage 1.
	public static void Opening () {
		Build.MainCamera (0, 0, 5);
		Build.Events ();
		Transform c = Build.UiCanvas ("Canvas").transform;
		Build.Img ("BlackPanel", c, 640, 360, 1280, 720).enabled = false;
		Transform scroll = Build.UiRect ("OPScroll", c, 640, 360, 0, 0);
		Text story = Build.Label ("OPText", scroll, 0, 30,
			"Long ago the domino monsters stood up in rows across the land, and nobody could pass.\n" +
			"A small hero and a talking book set out to push every one of them over.", 1000, 300);
		story.gameObject.AddComponent<OPcontroller> ().BlackPanelStart = 1;
		Build.Img ("toStage1", c, 640, 120, 300, 80).enabled = false;
		Build.Label ("LongPush", c, 640, 60, "Hold to read faster", 400, 50);
	}

	// The ending: taps move the narration on, then the fades, then back to Title.
	public static void Ending () {
		Build.MainCamera (0, 0, 5);
		Build.Events ();
		Transform c = Build.UiCanvas ("Canvas").transform;
		Build.Img ("ED", c, 640, 360, 1280, 720).enabled = false;
		Image fade = Build.Img ("FadeBlk", c, 640, 360, 1280, 720);
		fade.color = new Color (0, 0, 0, 0);
		EDManager ed = Build.Go ("EDManager").AddComponent<EDManager> ();
		ed.FadeBlk = (RectTransform)fade.transform;
		ed.talkPopUp = Build.Panel ("EDTalkPopUp", c, 640, 150, 1100, 200, true);
		ed.description = Build.Label ("EDDescription", ed.talkPopUp.transform, 0, 0, "", 1000, 160);
		ed.popUpTap = Build.Btn ("PopUpTap", c, 640, 360, 1280, 720);
	}

	// The test scene: recording test buttons and the swipe helpers.
	public static void KamTest () {
		Build.MainCamera (0, 0, 5);
		Build.Events ();
		Transform c = Build.UiCanvas ("Canvas").transform;
		kamTestManager kam = Build.Go ("KamTestManager").AddComponent<kamTestManager> ();
		Build.Wire (Build.Btn ("ToKamTestBtn", c, 200, 600), kam.toKamTEST);
		Build.Wire (Build.Btn ("ToTitleBtn", c, 450, 600), kam.toTitle);
		Build.Wire (Build.Btn ("RecTestBtn", c, 700, 600), kam.RecTest);
		Build.Wire (Build.Btn ("RecStopBtn", c, 950, 600), kam.RecStop);
		Build.Img ("SwipeImage", c, 320, 300, 300, 200).gameObject.AddComponent<Swipe> ();
		Build.Img ("Swipe2Image", c, 960, 300, 300, 200).gameObject.AddComponent<Swipe_2> ();
		Build.Go ("TestSwipe").AddComponent<TestSwipe> ().text = Build.Label ("SwipeText", c, 640, 80, "Swipe", 400, 50);
		Build.Go ("TestSingleton").AddComponent<TestSingleton> ();
		Build.Go ("DebugStageRelease").AddComponent<DEBUG_ShowStage_Release> ().text = Build.Label ("StageReleaseText", c, 640, 30, "", 400, 40);
	}
}
