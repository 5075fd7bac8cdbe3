using UnityEngine;

public class borderLine : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "Item" || other.tag == "monster"){
			if (other.name != "elevatorBody"){
				// The object named "elevatorBody" is exempt, so it stays active when it crosses
				// the line.
				other.gameObject.SetActive(false);
			}
		}
	}
}
