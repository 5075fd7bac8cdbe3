/*
 * Shows a yes/no pop-up that pauses the game and stores the answer in the static recordFlag for
 * other code to read. PopUp opens it with a scale tween while Time.timeScale is 0. Every close
 * path goes through Terminate: a guard tap, yes, no, Escape while open, or a second PopUp call.
 * Terminate shrinks the panel, resumes time and then lets PopEnd hide the guard and clear the open
 * flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RecPopUpManager : MonoBehaviour
{
	public CanvasRenderer recPopUp;
	public Button popUpGuard;
	public Button yesBtn;
	public Button noBtn;

	public static bool recordFlag;
	bool openFlag = false;
	
	private void Start() {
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
	public void PopUp(){
		if (!openFlag) {
			//タップ禁止解除
			recPopUp.gameObject.SetActive(true);
			popUpGuard.gameObject.SetActive(true);
			recPopUp.transform.localScale = new Vector3 (recPopUp.transform.localScale.x, 0f, recPopUp.transform.localScale.z);
			// The tween ignores the time scale, so the grow animation still plays after the game
			// is paused on the next line.
			iTween.ScaleTo (recPopUp.gameObject, iTween.Hash ("y", 1.0, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true));
			Time.timeScale = 0f;
			openFlag = true;
			BackKey.popUpOpening = openFlag;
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
		recordFlag = true;
		Terminate ();
	}
	//いいえボタン押下
	void OnNoBtnClick(){
		recordFlag = false;
		Terminate ();
	}
	
	void Terminate(){
		iTween.ScaleTo (recPopUp.gameObject, iTween.Hash ("y", 0.0, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInBack, "ignoretimescale", true));
		// Time is resumed before the Invoke because Invoke counts scaled time, and at a time scale
		// of 0 PopEnd would not fire.
		Time.timeScale = 1f;
		Invoke ("PopEnd", 0.3f);
	}
	
	void PopEnd(){
		popUpGuard.gameObject.SetActive(false);
		openFlag = false;
		BackKey.popUpOpening = openFlag;
	}
}
