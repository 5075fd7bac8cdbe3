/*
 * Pins each palette item to its UI button every frame by turning the button's screen position plus
 * a fixed pixel offset into world space; this object's name picks the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemMove : MonoBehaviour {

	public Button ShortStickBtn ;
	public Button ShortBallBtn;
	public Button ShortSpearBtn ;

	void Update(){
		if (name == "ItemShortStick") {
			transform.position = Camera.main.ScreenToWorldPoint (ShortStickBtn.transform.position + new Vector3 (510, 360f, 0));
		}
		if (name == "ItemBall") {
			transform.position = Camera.main.ScreenToWorldPoint (ShortBallBtn.transform.position + new Vector3 (570f, 360f, 0));
		}
		if (name == "ItemSpear") {
			transform.position = Camera.main.ScreenToWorldPoint (ShortSpearBtn.transform.position + new Vector3 (630f, 370f, 0));
		}
	}
}
