/*
 * Shows the confirmation pop-up for a chosen stage on the stage-select map, with the stage number
 * drawn as two digit sprites and three coins marking which ones the save data records as
 * collected. While the pop-up is open, map scrolling in s_cameraControl is disabled. Enter stores
 * the stage in STAGE_NOW and plays the out transition; when it completes, OnTransitionComplete
 * loads the stage scene. Cancel, guard or Escape shrink the panel and re-enable scrolling 0.3 s
 * later.
 */
using UnityEngine;
using UnityEngine.UI;
using Garvevik;

public class StageSelectPopUpManager : MonoBehaviour {
	
	public CanvasRenderer stageSelectPopUp;
	public Button popUpGuard;
	public Button enterBtn;
	public Button cancelBtn;
	public Image digitTen;
	public Image digitOne;
	public GameObject coin;
	public GameObject disCoin;
	public EMTransition transitionIn;
	public EMTransition transitionOut;
	public float coinDistance = 170;
	private bool openFlag;
	private int currentStage;
	private GameObject coinInstance;
	private const int MAX_COIN = 3;
	private int[] coins = new int[MAX_COIN];
	private s_cameraControl sCamera;
	private bool isOutTransition;

	// Use this for initialization
	void Start () {
		if (popUpGuard != null) {
			popUpGuard.onClick.AddListener (OnPopUpGuardClick);
		}
		if (enterBtn != null) {
			enterBtn.onClick.AddListener (OnEnterBtnClick);
		}
		if (cancelBtn != null) {
			cancelBtn.onClick.AddListener (OnCancelBtnClick);
		}
		sCamera = Camera.main.GetComponent<s_cameraControl>();
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (openFlag) {
				Terminate();
			}
		}
	}
	
	public void PopUp(int _currentStage) {
		sCamera.setEnabledAndScrollReset(false);
		// Coins left from an earlier opening are found by their Coin tag and destroyed, so
		// reopening does not stack extra coins.
		GameObject[] tmpCoin = GameObject.FindGameObjectsWithTag("Coin");
		foreach (GameObject c in tmpCoin) {
			Destroy(c);
		}
		popUpGuard.gameObject.SetActive (false);
		SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(18);
		
		stageSelectPopUp.gameObject.SetActive (true);
		popUpGuard.gameObject.SetActive (true);
		stageSelectPopUp.transform.localScale = new Vector3 (0f, stageSelectPopUp.transform.localScale.y, stageSelectPopUp.transform.localScale.z);
		iTween.ScaleTo (stageSelectPopUp.gameObject, iTween.Hash ("x", 1.0, "islocal", true, "time", 0.5f, "easetype", "easeOutBack", "ignoretimescale", true));
		currentStage = _currentStage;
		// Each digit loads the sprite named by that digit; stage 12 loads Textures/Number/1 and
		// Textures/Number/2.
		digitTen.GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/Number/" + (currentStage/10));
		digitOne.GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/Number/" + (currentStage%10));
		for (int i = 0; i < MAX_COIN; i++) {
			// A saved value of 1 marks coin i of this stage as collected; any other value shows
			// the disabled coin.
			coins[i] = SaveDataManager.GetInt("SAVE_COIN" + currentStage + "_" + i, 0);
		}
		for (int i = 0; i < MAX_COIN; i++) {
			if (1 == coins[i]) {
				coinInstance = Instantiate(coin);
			} else {
				coinInstance = Instantiate(disCoin);
			}
			coinInstance.tag = "Coin";
			coinInstance.transform.SetParent(stageSelectPopUp.gameObject.transform);
			coinInstance.transform.localPosition = new Vector3(-15 , -120f, 0);
			coinInstance.transform.localScale = new Vector3(1, 1, 1);
			// Coins start together at x = −15 and spread to x = (i − 1) × coinDistance − 15; with
			// 170 that gives −185, −15 and 155.
			iTween.MoveTo(coinInstance.gameObject, iTween.Hash("position", new Vector3((-1 + i) * coinDistance - 15, -120f, 0)
			                                                   , "islocal", true, "time", 0.5f, "ignoretimescale", true, "easetype", "easeOutBounce"));
			iTween.ScaleTo(coinInstance.gameObject, iTween.Hash("x", 1.7, "y", 1.7, "time",0.3f));
		}
		openFlag = true;
		BackKey.popUpOpening = openFlag;
	}
	
	private void OnPopUpGuardClick() {
		Terminate ();
	}
	
	private void OnEnterBtnClick() {
		if (RecPopUpManager.recordFlag) {
			LobiManager.Rec();
		}
		SaveDataManager.SetInt("STAGE_NOW", currentStage);
		isOutTransition = true;
		transitionOut.GetComponent<RawImage>().enabled = true;
		transitionOut.Play();
	}
	
	public void OnTransitionComplete() {
		if (isOutTransition) {
			// Stage 1 loads the OP scene instead of a scene named "1"; other stages load the scene
			// named by their number.
			if (currentStage.ToString() != "1") {
				Application.LoadLevel(currentStage.ToString());
			} else {
				Application.LoadLevel("OP");
			}
		} else {
			// Reached when the in transition finishes, so its overlay image is switched off.
			transitionIn.GetComponent<RawImage>().enabled = false;
		}
	}
	
	private void OnCancelBtnClick() {
		Terminate ();
	}
	
	private void Terminate () {
		iTween.ScaleTo (stageSelectPopUp.gameObject, iTween.Hash ("x", 0.0, "islocal", true, "time", 0.3f, "easetype", "easeInBack", "ignoretimescale", true));
		// openFlag stays true until PopEnd runs 0.3 s later, matching the length of the shrink
		// animation.
		Invoke ("PopEnd", 0.3f);
	}
	
	private void PopEnd () {
		popUpGuard.gameObject.SetActive (false);
		openFlag = false;
		BackKey.popUpOpening = openFlag;
		sCamera.setEnabledAndScrollReset(true);
	}
}
