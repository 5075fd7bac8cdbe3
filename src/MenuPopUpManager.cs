using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stage menu: opens the hint popup and the back-to-stage-select popup. Time is paused while
/// it is open.
/// </summary>
public class MenuPopUpManager : MonoBehaviour
{
	public CanvasRenderer menuPopUp;
	public Button popUpGuard;
	public Button hintBtn;
	public Button titleBackBtn;
	public Button closeBtn;

	public static bool openFlag;

	private void Start() {
		// The flag is static, so a menu left open by leaving the stage is cleared here.
		openFlag = false;
		if (popUpGuard != null) {
			popUpGuard.onClick.AddListener (OnPopUpGuardClick);
		}
		if (hintBtn != null) {
			hintBtn.onClick.AddListener (OnHintBtnClick);
		}
		if (titleBackBtn != null) {
			titleBackBtn.onClick.AddListener (OnTitleBackBtnClick);
		}
		if (closeBtn != null) {
			closeBtn.onClick.AddListener (OnCloseBtnClick);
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
			menuPopUp.gameObject.SetActive(true);
			popUpGuard.gameObject.SetActive(true);
			menuPopUp.transform.localScale = new Vector3 (menuPopUp.transform.localScale.x, 0f, menuPopUp.transform.localScale.z);
			iTween.ScaleTo (menuPopUp.gameObject, iTween.Hash ("y", 1.0, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true));
			Time.timeScale = 0f;
			openFlag = true;
			BackKey.popUpOpening = openFlag;
		} else {
			Terminate ();
		}
	}

	void OnPopUpGuardClick(){
		Terminate ();
	}

	//ヒントボタン押下
	void OnHintBtnClick(){
		FindObjectOfType<HintPopUpManager> ().PopUp ();
	}

	//ステージ選択に戻るボタン押下
	void OnTitleBackBtnClick(){
		FindObjectOfType<TitleBackPopUpManager> ().PopUp ();
	}

	void OnCloseBtnClick(){
		Terminate ();
	}

	void Terminate(){
		iTween.ScaleTo (menuPopUp.gameObject, iTween.Hash ("y", 0.0, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInBack, "ignoretimescale", true));
		popUpGuard.gameObject.SetActive(false);
		Time.timeScale = 1f;
		openFlag = false;
		BackKey.popUpOpening = openFlag;
	}
}
