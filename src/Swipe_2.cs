using UnityEngine;

/// <summary>
/// Mouse drag moves localPosition, but touch drag moves world position.
/// </summary>
public class Swipe_2 : MonoBehaviour {

	// put this script on the image to swipe

	public bool EnableSwipe_x = true;
	public bool EnableSwipe_y = false;
	public float sensitivity = 0.1f;
	public float m_sensitivity = 1.0f;

	private Vector3 putDownPosition;
	public float swipeSpeed = 2.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (EnableSwipe_x == true) {
			if (Input.GetMouseButtonDown (0)) {
				// ドラッグした位置を記録
				putDownPosition = transform.localPosition;
			}
			if (Input.GetMouseButton (0)) {
				// X座標中央軸の移動(左から+)
				float moveXZ = Input.GetAxis ("Mouse X");
				transform.localPosition += new Vector3 (moveXZ, 0, 0);
			}

			//iOSでドラッグの処理
			if (Input.touchCount > 0) {
				// X座標中央軸の移動(左から+)
				float moveXZ = Input.touches [0].deltaPosition.x;
				// The raw pixel delta is added with no scaling, so one pixel of finger movement
				// moves the object one world unit.
				transform.position += new Vector3 (moveXZ, 0, 0) ;
			}
		}
	}
}
