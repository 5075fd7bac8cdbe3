using UnityEngine;

public class StageSelectArrow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The arrow shows only while stage 1 is the sole unlocked stage.
		if(StageSelectManager.releaseStage != 1){
			this.gameObject.SetActive(false);	
		}
	}
	
}
