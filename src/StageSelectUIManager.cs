/*
 * Wires the stage-select screen's buttons: one returns to the Title scene, and others open the
 * option and recording pop-ups found on this same GameObject. Awake hides the recording button
 * when LobiManager reports it is not enabled, and always hides the save-delete and stage-release
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Garvevik;

public class StageSelectUIManager : MonoBehaviour {
	public Button saveDataDeleteBtn;
	public Button releaseBtn;
	
	public Button optionBtn;
	public Button titleBackBtn;
	public Button recBtn;

	void Awake(){
		if (!LobiManager.IsEnabled()) {
			recBtn.gameObject.SetActive(false);
		}
		saveDataDeleteBtn.gameObject.SetActive(false);
		releaseBtn.gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start () {
		if (saveDataDeleteBtn != null) {
			saveDataDeleteBtn.onClick.AddListener (OnSaveDataDeleteBtnClick);
		}
		if (releaseBtn != null) {
			releaseBtn.onClick.AddListener (OnReleaseBtnClick);
		}
		if (titleBackBtn != null) {
			titleBackBtn.onClick.AddListener (OnTitleBackBtnClick);
		}
		if (optionBtn != null) {
			optionBtn.onClick.AddListener (OnOptionBtnClick);
		}
		if (recBtn != null) {
			recBtn.onClick.AddListener (OnRecBtnClick);
		}
	}
	

	private void OnSaveDataDeleteBtnClick () {
		SaveDataManager.DeleteAll ();
	}
	
	private void OnReleaseBtnClick () {
		// Each press unlocks one more stage, capped at 20: a saved 19 becomes 20, and 20 stays 20.
		int stage = SaveDataManager.GetInt ("STAGE_RELEASE", 0);
		stage++;
		stage = stage <= 20 ? stage : 20;
		SaveDataManager.SetInt ("STAGE_RELEASE", stage);
	}

	private void OnTitleBackBtnClick () {
		Application.LoadLevel ("Title");
	}

	private void OnOptionBtnClick () {
		GetComponent<OptionPopUpManager>().PopUp();
	}

	private void OnRecBtnClick () {
		GetComponent<RecPopUpManager>().PopUp();
	}
}
