/*
 * Shows a quit-confirmation pop-up that grows from zero height. The yes button quits the
 * application half a second later. The no button, the full-screen guard button behind the pop-up,
 * or Escape shrink it again. openFlag turns true 0.3 s after opening starts and false 0.3 s after
 * closing starts, and each change is copied to BackKey.popUpOpening. Calling PopUp while the
 * pop-up is open closes it instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEndPopUpManager : MonoBehaviour {

	public CanvasRenderer gameEndPopUp;
	public Button popUpGuard;
	public Button yesBtn;
	public Button noBtn;
	
	private bool openFlag;
	
	// Use this for initialization
	void Start () {
		if (popUpGuard != null) {
			popUpGuard.onClick.AddListener(OnPopUpGuardClick);
		}
		if (yesBtn != null) {
			yesBtn.onClick.AddListener(OnYesBtnClick);
		}
		if (noBtn != null) {
			noBtn.onClick.AddListener(OnNoBtnClick);
		}
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (openFlag) {
				Terminate();
			}
		}
	}

	public void PopUp () {
		if (!openFlag) {
			popUpGuard.gameObject.SetActive(true);
			gameEndPopUp.gameObject.SetActive(true);
			gameEndPopUp.transform.localScale = new Vector3 (gameEndPopUp.transform.localScale.x, 0, gameEndPopUp.transform.localScale.z);
			iTween.ScaleTo(gameEndPopUp.gameObject, iTween.Hash("y", 1.0, "islocal", true, "time", 0.5f, "ignoretimescale", true));
			// Escape cannot close the pop-up during this 0.3 s delay, because Update only acts
			// once openFlag is true.
			Invoke("PopUpFlag", 0.3f);
		} else {
			Terminate();
		}
	}

	private void OnPopUpGuardClick() {
		Terminate();
	}

	private void OnYesBtnClick () {
		Invoke("GameEnd", 0.5f);
		
	}

	private void GameEnd() {
		Application.Quit();
	}

	private void OnNoBtnClick () {
		Terminate();
	}

	private void Terminate () {
		iTween.ScaleTo(gameEndPopUp.gameObject, iTween.Hash("y", 0.0, "islocal", true, "time", 0.3f, "ignoretimescale", true, "easetype", "easeInQuart"));
		popUpGuard.gameObject.SetActive (false);
		Invoke("PopEndFlag", 0.3f);
	}

	private void PopUpFlag () {
		openFlag = true;
		BackKey.popUpOpening = openFlag;
	}

	private void PopEndFlag () {
		openFlag = false;
		BackKey.popUpOpening = openFlag;
	}
}
