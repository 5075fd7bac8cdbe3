/*
 * Drives the stage map. On start it places the character on the saved stage's button, restores its
 * facing and the camera scroll, and works out the current area. A stage button calls
 * MoveCharacter, which walks the character one stage per iTween move. Each move's completion calls
 * MoveCharacter again with the same target until it arrives, and then the stage pop-up opens.
 * During the walk camera scrolling is off and guardPanel blocks taps; the guard comes off 0.5
 * seconds after the pop-up opens.
 */
using UnityEngine;
using System.Collections.Generic;//リスト使うのに必要

public class ScrollStageSelectManager : MonoBehaviour
{
	/// <summary>
	/// エリアをまとめる
	/// </summary>
	public List<CanvasRenderer> area = new List<CanvasRenderer>();
	//最初開いた時に何番エリアから始まるかメモる配列
	public List<int> startNum = new List<int> ();
	
	int areaNum;//いま何番エリアか
	public int currentArea;//area../が確認しているstageBtnの値と格納
	public EMTransition transitionArea1;
	public CanvasRenderer character;
	public s_cameraControl sCamera;
	public int currentStage = 1;

	StageSelectPopUpManager manager;

	public UnityEngine.UI.Image mountL;
	public UnityEngine.UI.Image mountR;

	public CanvasRenderer guardPanel;

	int kaihou;

	// Use this for initialization
	void Awake () {
	
	}
			
	void Start () {
		// Relies on StageSelectManager having loaded the saved stage; buttons are found by the
		// name pattern Stg<number>Btn.
		currentStage = StageSelectManager.currentStage;//セーブヌルだと0だからなー中断しすぎたか、、
		Vector3 stagePosition = GameObject.Find("Stg"+currentStage+"Btn").gameObject.transform.position;
		character.transform.position = stagePosition;
		character.gameObject.GetComponent<Animator>().SetBool("isBack",Garvevik.SaveDataManager.GetBool("CharacterIsBack",false));
		sCamera.setInitialScrollPosition(stagePosition.x);
		// areaId counts from 1, so an areaId of 2 gives currentArea 1.
		currentArea = GameObject.Find("Stg"+currentStage+"Btn").gameObject.GetComponent<StageBtn>().areaId-1;

		// Index 0 is skipped, and kaihou ends as the highest j whose starting stage button is
		// unlocked.
		for(int j = 1; j < startNum.Count; j++){
			if(GameObject.Find("Stg"+startNum[j]+"Btn").GetComponent<StageBtn>().isliberated){
				kaihou = j;
			}
		}
		
	manager = this.gameObject.GetComponent<StageSelectPopUpManager>();
		
		areaNum = area.Count - 1;
		
	}
	
	void OnModoruBtnClick(){
	}
	
	void OnSusumuBtnClick(){
		
	}
	
	public void OnTransitionComplete() {
		transitionArea1.GetComponent<UnityEngine.UI.RawImage>().enabled = false;
	}
	
	void StartHandler(){
		//スタートハンドラー
	}
	
	void CompleteHandler(int toStage){
		//コンプリートハンドラー
		MoveCharacter(toStage);
	}

	void PopUp(){
		manager.PopUp (currentStage);
		Invoke("DelayFunction",0.5f);
	}

	void DelayFunction(){
		guardPanel.gameObject.SetActive(false);
	}
	
	public void MoveCharacter(int toStage){
		sCamera.setEnabledAndScrollReset (false);
		guardPanel.gameObject.SetActive(true);
		// On arrival the pop-up opens after 0.2 seconds, and neither branch below runs because the
		// stages are equal.
		if(currentStage == toStage){
			Invoke("PopUp",0.2f);
		}

		if(currentStage > toStage) {
			Vector3 target = GameObject.Find("Stg"+(currentStage-1).ToString()+"Btn").transform.position;
			if(character.gameObject.transform.position.x > target.x){
				character.gameObject.GetComponent<Animator>().SetBool("isBack", true);
				Garvevik.SaveDataManager.SetBool ("CharacterIsBack", true);
			}else{
				character.gameObject.GetComponent<Animator>().SetBool("isBack", false);
				Garvevik.SaveDataManager.SetBool ("CharacterIsBack", false);
			}
			// Steps are faster the farther away the target is: going back 4 stages takes
			// 0.25/4^0.8, about 0.08 seconds, and the final step takes 0.25 seconds.
			iTween.MoveTo (character.gameObject,iTween.Hash("position",target,"time",0.25*(1.0f/Mathf.Pow((currentStage-toStage),0.8f)),"easetype",iTween.EaseType.linear, "onstart","StartHandler","onstarttarget", this.gameObject,"oncomplete","CompleteHandler","oncompletetarget", this.gameObject,"oncompleteparams",toStage));
			currentStage--;
		}
		if(currentStage < toStage){
			Vector3 target = GameObject.Find("Stg"+(currentStage+1).ToString()+"Btn").transform.position;
			if(character.gameObject.transform.position.x < target.x){
				character.gameObject.GetComponent<Animator>().SetBool("isBack", false);
				Garvevik.SaveDataManager.SetBool ("CharacterIsBack", false);
			}else{
				character.gameObject.GetComponent<Animator>().SetBool("isBack", true);
				Garvevik.SaveDataManager.SetBool ("CharacterIsBack", true);
			}
			// Going forward uses exponent 0.5, so from 4 stages away a step takes 0.25/2 = 0.125
			// seconds; the facing chosen above is saved so that Start restores it.
			iTween.MoveTo (character.gameObject,iTween.Hash("position",target,"time",0.25*(1.0f/Mathf.Pow((toStage-currentStage),0.5f)),"easetype",iTween.EaseType.linear, "onstart","StartHandler","onstarttarget", this.gameObject,"oncomplete","CompleteHandler","oncompletetarget", this.gameObject,"oncompleteparams",toStage));
			currentStage++;
		}
	}

}
