/*
 * Shows a pop-up asking whether to leave the stage for the stage select scene. PopUp pauses time
 * and grows the panel on top of its siblings. Every close goes through Terminate. The yes button
 * instead resumes time, clears camera and item state, sets BackToStageSelect and loads
 * StageSelect.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class TitleBackPopUpManager : MonoBehaviour
{
	public CanvasRenderer stageBackPopUp;
	public Button popUpGuard;
	public Button yesBtn;
	public Button noBtn;

	public static bool BackToStageSelect;

	bool openFlag = false;
	bool guardFlag = false;
	int mode;

	private void Start() {
		BackToStageSelect = false;
		if (popUpGuard != null) {
			popUpGuard.onClick.AddListener (OnPopUpGuardClick);
		}
		if (yesBtn != null) {
			yesBtn.onClick.AddListener (OnYesBtnClick);
		}
		if (noBtn != null) {
			noBtn.onClick.AddListener (OnNoBtnClick);
		}
	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(openFlag){
				Terminate();
			}
		}
	}

	//ポップアップ出す、閉じる
	public void PopUp(int _mode = 0){
		mode = _mode;
		if (!openFlag) {
			//タップ禁止解除
			stageBackPopUp.gameObject.SetActive (true);
			// Records whether the guard was already shown, so Terminate hides it only if this
			// pop-up turned it on.
			guardFlag = popUpGuard.gameObject.activeSelf;
			popUpGuard.gameObject.SetActive (true);
			stageBackPopUp.transform.localScale = new Vector3 (stageBackPopUp.transform.localScale.x, 0f, stageBackPopUp.transform.localScale.z);
			//ポップアップを最前面に
			stageBackPopUp.transform.SetAsLastSibling ();
			iTween.ScaleTo (stageBackPopUp.gameObject, iTween.Hash ("y", 1.0, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true));
			// openFlag turns on one frame later, so the Escape press that opened the pop-up cannot
			// close it during the same frame's Update.
			StartCoroutine (PopUpFlag ());
			Time.timeScale = 0f;
		} else {
			Terminate ();
		}
	}
	
	//タップ禁止ボタン押下
	void OnPopUpGuardClick(){
		Terminate ();
	}
	//はいボタン押下
	void OnYesBtnClick(){
		Time.timeScale = 1f;
		Destroy(GameObject.FindGameObjectWithTag("Item")); 
		LateInit ();
		BackToStageSelect = true;
		gameManager.clearItemsInfo ();

		Application.LoadLevel("StageSelect");
		// LateInit has already run above and is scheduled to run again 2 seconds later.
		Invoke ("LateInit", 2f);
	}

	void LateInit(){
		CameraMove.ResetCamera = false;
		CameraMove.OpeningFrag = true;
	}

	//いいえボタン押下
	void OnNoBtnClick(){
		Terminate ();
	}

	void Terminate(){
		iTween.ScaleTo (stageBackPopUp.gameObject, iTween.Hash ("y", 0.0, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInBack, "ignoretimescale", true));
		if (!guardFlag) {
			popUpGuard.gameObject.SetActive (false);
		}
		PopEndFlag ();
		// Only mode 1 resumes time on close; with the default mode 0, Time.timeScale stays at 0.
		if (mode == 1) {
			Time.timeScale = 1f;
		}
	}

	IEnumerator PopUpFlag(){
		yield return null;
		openFlag = true;
		BackKey.popUpOpening = openFlag;
	}

	//ポップアップイベント最終処理
	void PopEndFlag(){
		openFlag = false;
		BackKey.popUpOpening = openFlag;
	}
}
