/*
 * A stage button on the map. In Start it decides from StageSelectManager.releaseStage whether it
 * is unlocked, disables the Button when it is locked, and runs the unlock sequence for the newest
 * stage. MoveStage and MoveCharactor pass its stageId to ScrollStageSelectManager.MoveCharacter.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageBtn : MonoBehaviour
{	
	public int stageId;//stageの番号
	public int areaId;//stageを納めるエリアの番号
	public bool isliberated;//解放されたか。ステージ選択画面で反映されているか
	public Animator susumuBtn;
	public GameObject stars;
	ScrollStageSelectManager character;
	s_cameraControl sCamera;
	public CanvasRenderer tapGuard;
	public GameObject stageSelectManager;

	
	void Start () {

		if(stageId == StageSelectManager.releaseStage){
			isliberated = true;
			if(stageId == 1){
				ReleaseStage();
			}else{
				ReleaseStage ();
			}
		}else if(!isliberated){
			// A stage counts as unlocked when its id is at or below releaseStage; with
			// releaseStage 3, for example, stage 2 is unlocked and stage 4 is disabled.
			if(stageId <= StageSelectManager.releaseStage){
				isliberated = true;
			}else{
				isliberated = false;
				GetComponent<Button> ().interactable = false;		
			}
		}
		character = stageSelectManager.GetComponent<ScrollStageSelectManager> ();
	}

	public void ReleaseStage(){
		// Plays only when the map is reached through the next button, at the stage after the
		// current one, and only once, since STAGE_RELEASE_FIRST is reset to 0. The chain waits 1 s
		// before the stars, 2 s more before the button works again, and 1 s more before the guard
		// and scrolling are lifted.
		if(stageId == StageSelectManager.currentStage+1 && StageSelectManager.pushNextBtn){
			if(stageId != 1 && Garvevik.SaveDataManager.GetInt("STAGE_RELEASE_FIRST",0)==1){
				GetComponent<Button> ().interactable = false;//ステージ入れなく
				tapGuard.gameObject.SetActive(true);
				sCamera = Camera.main.GetComponent<s_cameraControl>();
				sCamera.setEnabledAndScrollReset(false);
				Invoke("Release",1.0f);
				Garvevik.SaveDataManager.SetInt("STAGE_RELEASE_FIRST",0);
			}
			StageSelectManager.pushNextBtn = false;
		}
	}

	public void ReleaseStage2(){
		if(stageId == StageSelectManager.currentStage+1 && StageSelectManager.pushNextBtn){
			if(stageId != 1 && Garvevik.SaveDataManager.GetInt("STAGE_RELEASE_FIRST",0)==1){
				Garvevik.SaveDataManager.SetInt("STAGE_RELEASE_FIRST",0);
			}
			StageSelectManager.pushNextBtn = false;
		}
	}
	
	void Attention(){
		susumuBtn.SetTrigger("Attention");
	}
	
	public void MoveStage(){
		character.MoveCharacter(stageId);
	}

	void Release(){
		GameObject starsIns = Instantiate (stars);//いんすたんす
		starsIns.transform.parent = gameObject.transform;
		starsIns.transform.localPosition = new Vector3(-12,0,0);
		Invoke ("ReleaseButton",2.0f);
	}
	
	public void ReleaseButton(){
		GetComponent<Button> ().interactable = true;
		Invoke ("ReleaseSwipe",1.0f);
	}
	
	public void ReleaseSwipe(){
		tapGuard.gameObject.SetActive (false);
		sCamera.setEnabledAndScrollReset (true);
	}
	public void MoveCharactor(){
		GameObject.Find("StageSelectManager").GetComponent<ScrollStageSelectManager>().MoveCharacter(stageId);
	}
}
