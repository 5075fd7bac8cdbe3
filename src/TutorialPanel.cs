/*
 * Shows the child named TutorialBar 2.5 seconds after this object starts.
 */
using UnityEngine;

public class TutorialPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("DelayFunc", 2.5f);
	}
	
	void DelayFunc () {
		transform.FindChild("TutorialBar").gameObject.SetActive (true);
	}
}
