/*
 * Moves this object's local position against the drag every frame. Touch input uses the first
 * touch's delta scaled by frame time, while mouse input uses the Mouse X and Mouse Y axes while
 * the left button is held. On each axis, touch takes precedence over mouse.
 */
using UnityEngine;

public class Swipe : MonoBehaviour
{
	// put this script on the image to swipe

	public bool EnableSwipe_x = true;
	public bool EnableSwipe_y = true;
	public float sensitivity = 0.1f;
	public float m_sensitivity = 1.0f;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		//マウスドラッグで視点移動

		//まずはマウスカーソルのX方向の移動量分横方向に視点を移動する
		if (EnableSwipe_x && Input.touchCount > 0) {
			// Example: delta x 20, m_sensitivity 1 and deltaTime 0.02 give dist -0.4. The vertical
			// touch path uses sensitivity instead.
			var dist = -Input.GetTouch (0).deltaPosition.x * m_sensitivity * Time.deltaTime;
			transform.localPosition = new Vector3 (transform.localPosition.x + dist, transform.localPosition.y, transform.localPosition.z);
		} else if(EnableSwipe_x && Input.GetMouseButton (0)) {
			var dist = -Input.GetAxis ("Mouse X") * m_sensitivity;
			transform.localPosition = new Vector3 (transform.localPosition.x + dist, transform.localPosition.y, transform.localPosition.z);
		}

		//そしてマウスカーソルのY方向の移動量分縦方向に視点を移動する
		if (EnableSwipe_y && Input.touchCount > 0) {
			var dist = -Input.GetTouch (0).deltaPosition.y * sensitivity * Time.deltaTime;
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + dist, transform.localPosition.z);
		} else if(EnableSwipe_y && Input.GetMouseButton (0)) {
			var dist = -Input.GetAxis ("Mouse Y") * m_sensitivity;
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + dist, transform.localPosition.z);
		}
	}
}
