using UnityEngine;
using UnityEngine.UI;
using Garvevik;

/// <summary>
/// Shown on a clear: keeps the coins of this run, unlocks the next stage, and offers next and retry.
/// </summary>
public class ResultPopUpManager : MonoBehaviour
{
	public CanvasRenderer resultPopUp;
	public Button nextBtn;
	public Button retryBtn;

	private const int MAX_COIN = 3;
	private const int MAX_STAGE = 20;
	private int stage;

	private void Start() {
		if (nextBtn != null) {
			nextBtn.onClick.AddListener (OnNextBtnClick);
		}
		if (retryBtn != null) {
			retryBtn.onClick.AddListener (OnRetryBtnClick);
		}
	}

	public void PopUp(){
		stage = int.Parse (Application.loadedLevelName);
		// Coins of this run are added to the ones kept from earlier clears.
		for (int i = 0; i < MAX_COIN; i++) {
			if (SaveDataManager.GetInt ("COIN" + stage + "_" + i, 0) == 1) {
				SaveDataManager.SetInt ("SAVE_COIN" + stage + "_" + i, 1);
			}
		}
		// Clearing the newest open stage opens the next one, whose unlock plays once; after the last
		// stage the value stands for all cleared.
		if (stage == SaveDataManager.GetInt ("STAGE_RELEASE", 1)) {
			SaveDataManager.SetInt ("STAGE_RELEASE", stage + 1);
			SaveDataManager.SetInt ("STAGE_RELEASE_FIRST", stage < MAX_STAGE ? 1 : 0);
		}
		resultPopUp.gameObject.SetActive (true);
		resultPopUp.transform.localScale = new Vector3 (resultPopUp.transform.localScale.x, 0f, resultPopUp.transform.localScale.z);
		iTween.ScaleTo (resultPopUp.gameObject, iTween.Hash ("y", 1.0, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true));
	}

	//次へボタン押下
	void OnNextBtnClick(){
		LeaveStage ();
		if (stage < MAX_STAGE) {
			StageSelectManager.pushNextBtn = true;
			Application.LoadLevel ("StageSelect");
		} else {
			Application.LoadLevel ("ED");
		}
	}

	//リトライボタン押下
	void OnRetryBtnClick(){
		GetComponent<gameManager> ().Reset ();
	}

	// The same as leaving by the back-to-stage-select popup.
	void LeaveStage(){
		Time.timeScale = 1f;
		gameManager.clearItemsInfo ();
		CameraMove.ResetCamera = false;
		CameraMove.OpeningFrag = true;
	}
}
