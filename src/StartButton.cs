/*
 * Gates and starts a stage. Items holds ColFlag entries for placed items: CheckPutFlag enables
 * StBtn only when each one is placed and not held, and Update lets a click on the collider named
 * Hero fire StBtn's onClick. OnStageStart counts plays per level in save data, copies item
 * positions and kinds into gameManager.ItemsInfo, destroys the illusion objects and sets the
 * StageManager flags that start camera and physics.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StartButton : MonoBehaviour {
	public GameObject StageManager;
	public Button StBtn;
	private Collider2D KokoCollider;
	private cameraControl cControl;

	public System.Collections.ArrayList Items = new System.Collections.ArrayList ();

	void Start () {
		if (CameraMove.OpeningFrag) {
			StBtn.interactable = false;
		}
		cControl = Camera.main.GetComponent <cameraControl> ();
	}

	//以下、ゲーム開始の処理。

	public void OnStageStart () {
		// The loaded scene's name must be an integer string, because int.Parse throws otherwise.
		int level = int.Parse (Application.loadedLevelName);

		int playNum = Garvevik.SaveDataManager.GetInt ("PLAY_NUM_" + level, 0);
		Garvevik.SaveDataManager.SetInt ("PLAY_NUM_" + level, playNum + 1);
		// playNum is the count before this start, so the badge is set on the 5th, 10th and 15th
		// start of a level.
		if (playNum == 4 || playNum == 9 || playNum == 14) {
			Garvevik.SaveDataManager.SetInt ("HINT_BADGE_" + level, 1);
		}
		AssignItemInformation ();
		this.StageManager.GetComponent <StageManager> ().CameraMove  = true;
		this.StageManager.GetComponent <StageManager> ().BackMove = true;
		this.StageManager.GetComponent <StageManager> ().ReadyRigidbody2D  = true;
	}

	void Update () {
		//ヒットしたオブジェクトのコライダーを取ってくる関数
		Vector3 mousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		KokoCollider = Physics2D.OverlapPoint (mousePosition);

		// A click on the Hero collider acts like pressing StBtn, but only while no menu is open,
		// the button is interactable and camera control is enabled.
		if (KokoCollider != null && !MenuPopUpManager.openFlag) {
			if (StBtn.interactable == true && KokoCollider.name == "Hero"){
				if (Input.GetMouseButtonDown (0) && cControl.enabled) {
					StBtn.onClick.Invoke ();
				}
			}
			KokoCollider = null;
		}
	}

	public void CheckPutFlag (){
		//PutFlagをすべて確認して、すべて true ならば、StBtn の interactable の値を true にする。
		bool flag = true;
		foreach (ColFlag cf in Items) {
			// With Items empty, flag stays true and the button becomes interactable.
			if(cf.PutFlag == false || cf.itemBehavior.isCatched == true){
				flag = false;
				break;
			}
		}
		if (flag == true) {
			StBtn.interactable = true;
		} else {
			StBtn.interactable = false;
		}
	}

	public void removeItem (ColFlag colflag){
		//はじこうとしたアイテムをリストから除外する。
		if (Items.Contains (colflag)) {
			Items.Remove(colflag);
		}
	}

	//以下、ゲーム開始のためにアイテム情報を gameManager の ItemsInfo listに渡す処理。
	private void AssignItemInformation (){
		//前回の情報が残っている可能性があるので ItemsInfo を clear する。
		gameManager.ItemsInfo.Clear ();
		//ゲームを始める時に使うアイテムの情報を gameManager の ItemsInfo listに渡してる。
		if (Items.Count > 0){
			foreach (ColFlag cf in Items){
				int kind = -1;
				// A name that matches none of the three leaves kind at -1.
				if (cf.transform.name.IndexOf ("ShortStick(Clone)") >= 0){
					kind = 0;
				}else if (cf.transform.name.IndexOf ("ShortBall(Clone)") >= 0 ){
					kind = 1;
				}else if (cf.transform.name.IndexOf ("ShortSpear(Clone)") >= 0 ){
					kind = 2;
				}
				// The Quaternion is only a four-float record: x, y and z hold the item position
				// and w holds kind.
				Quaternion itemInfo = new Quaternion ( cf.transform.position.x, cf.transform.position.y, cf.transform.position.z, kind);
				//なぜか遅れて ColFlag オブジェクトが破棄されるので、あらかじめ position をホールド
				
				gameManager.ItemsInfo.Add ( itemInfo );
			}
		}
		//ゲーム開始でイリュージョンを破棄するリスト。
		foreach (GameObject illu in ItemManager.IllusionList) {
			Destroy (illu);
		}
		ItemManager.IllusionList.Clear ();
	}
	
}
