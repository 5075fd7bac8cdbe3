/*
 * Scrolls the background back and forth by speed units per frame. It moves left until its x drops
 * below 0, then right until it passes its starting x.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleBG : MonoBehaviour{
	public float speed = 1.0f;
	Transform transfom;
	Vector3 initPos;
	private bool scrollRight;

	// Use this for initialization
	void Start () {
		transfom = this.gameObject.GetComponent<RectTransform>();
		initPos = transfom.position;
		scrollRight = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (transfom.position.x < 0) {
			scrollRight = false;
		}
		if (transfom.position.x > initPos.x) {
			scrollRight = true;
		}
		if (scrollRight) {
			transfom.position += new Vector3(-speed, 0, 0);
		} else {
			transfom.position += new Vector3(speed, 0, 0);
		}
	}
}
