/*
 * Holds two UI controllers for a stage scene. StageUIManager wires the start, reset and menu
 * buttons. Start swaps the start button for reset, hides the guide objects and sets starting. The
 * menu button opens the MenuPopUpManager on the same object. TalkPopUpManager shows the talk
 * pop-up and opens it at start when CameraMove.ResetCamera is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

//ステージ画面内UIボタンの処理
public class StageUIManager : MonoBehaviour
{
	public Button startBtn;//スタートボタン
	public Button resetBtn;//リセットボタン
	public Button menuBtn;//メニューボタン
	public GameObject arrow;//矢印
	public GameObject fieldSquare;
	public GameObject bagCircle;
	public bool starting;

	private void Start() {
		if (startBtn != null) {
			startBtn.onClick.AddListener(OnStartBtnClick);
		}
		if (resetBtn != null) {
			resetBtn.onClick.AddListener(OnResetBtnClick);
		}
		if (menuBtn != null) {
			menuBtn.onClick.AddListener(OnMenuBtnClick);
		}
	}

	//スタートボタン押下
	private void OnStartBtnClick()//StageUIManager
	{
		startBtn.transform.gameObject.SetActive(false);
		resetBtn.transform.gameObject.SetActive(true);

		if(arrow != null)
		{
			arrow.gameObject.SetActive(false);
		}
		
		if(fieldSquare != null)
		{
			fieldSquare.gameObject.SetActive(false);
		}

		if(bagCircle != null)
		{
			bagCircle.gameObject.SetActive(false);
		}

		// Nothing in this class sets starting back to false.
		starting = true;
	}

	//リセットボタン押下
	private void OnResetBtnClick()//StageUIManager
	{
	}
	//メニューボタン押下
	private void OnMenuBtnClick()
	{
		gameObject.GetComponent<MenuPopUpManager> ().PopUp ();
	}
}

public class TalkPopUpManager : MonoBehaviour
{
	public CanvasRenderer talkPopUp;
	public Button popUpTap;//タップ用ボタン
	public Text description;
	
	public GameObject arrow;
	private GameObject arrow2;
	private GameObject btnArrowIns;
	
	public GameObject fieldSquare;
	public GameObject bagCircle;
	System.Collections.IEnumerator coroutineMethod;

	public Button taosuBtn;
	public Button menuBtn;
	public Button resetBtn;
	public Button nextBtn;
	public Button backBtn;
	public Button retryBtn;

	public GameObject tutorialSPanel;
	public GameObject firstMissPanel;

	private void Start() {
		if (popUpTap != null) {
			popUpTap.gameObject.SetActive (false);
		}
		if(CameraMove.ResetCamera)
		{
			PopUp();
		}

		// The prefab comes from a Resources folder, and Resources.Load returns null if the path is
		// absent.
		arrow2 = (GameObject)Resources.Load("Prefabs/ButtonArrow");
	}

	public void PopUp() {
		if (talkPopUp == null) {
			return;
		}

		// Scene names must parse as integers, since int.Parse throws otherwise. For scenes 1 to 5,
		// SendMessage calls the matching method on this object's components; scene "3", for
		// example, calls Narration3s.
		if (int.Parse(Application.loadedLevelName) <= 5) {
			SendMessage ("Narration" + Application.loadedLevelName + "s");//演出スキップ分岐用
		}

		// Scale is set straight to full size with no tween.
		talkPopUp.gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
	}

	/// <summary>
	/// Each Narration method shows the tutorial panel and turns off camera control on the object
	/// named Main Camera; all five do the same thing.
	/// </summary>
	public void Narration1s(){
		tutorialSPanel.gameObject.SetActive(true);
		GameObject.Find ("Main Camera").GetComponent<cameraControl> ().enabled = false;
	}
	public void Narration2s(){
		tutorialSPanel.gameObject.SetActive(true);
		GameObject.Find ("Main Camera").GetComponent<cameraControl> ().enabled = false;
	}
	public void Narration3s(){
		tutorialSPanel.gameObject.SetActive(true);
		GameObject.Find ("Main Camera").GetComponent<cameraControl> ().enabled = false;
	}
	public void Narration4s(){
		tutorialSPanel.gameObject.SetActive(true);
		GameObject.Find ("Main Camera").GetComponent<cameraControl> ().enabled = false;
	}
	public void Narration5s(){
		tutorialSPanel.gameObject.SetActive(true);
		GameObject.Find ("Main Camera").GetComponent<cameraControl> ().enabled = false;
	}
}
