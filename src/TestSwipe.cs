/*
 * Classifies a one-finger flick from the positions where the first touch began and ended, then
 * writes the direction to the UI text. The horizontal and vertical distances are checked
 * separately against their thresholds. Because the vertical check runs second, a flick that passes
 * both thresholds shows its vertical direction.
 */
using UnityEngine;
using UnityEngine.UI;


public class TestSwipe : MonoBehaviour {

	public float minSwipeDistX;
	public float minSwipeDistY;
	private float swipeDistX;
	private float swipeDistY;

	private float SignValueX;
	private float SignValueY;
	private Vector2 startPos;
	private Vector2 endPos;

	//GUI textを指定
	public Text text;

	void Start()
	{
		// A threshold left at 0 in the Inspector becomes 50 screen pixels.
		if (minSwipeDistX == 0) {
			minSwipeDistX = 50;
		}
		if (minSwipeDistY == 0) {
			minSwipeDistY = 50;
		}
	}


	void Update()
	{
		if (Input.touchCount > 0) {
			Touch touch = Input.touches[0];

			// フリック開始時の座標を取得
			if (touch.phase == TouchPhase.Began) {
				startPos = touch.position;
			}

			// フリック終了時の座標を取得
			if (touch.phase == TouchPhase.Ended) {

				endPos = new Vector2(touch.position.x, touch.position.y);

				//2つの座標からXのフリック量を計算し、minSwipeDistXを超えているかどうか判定
				swipeDistX = (new Vector3(endPos.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
				print("X" + swipeDistX.ToString());
				// The distance is |end.x - start.x|. Example: a touch from (100,100) to (300,130)
				// gives 200 > 50, so the text reads RightSwipe; its y distance of 30 is below the
				// threshold and leaves that text as it is. A distance equal to the threshold does
				// not count.
				if (swipeDistX > minSwipeDistX) {
					//SignValueXに正負の方向を代入する
					SignValueX = Mathf.Sign(endPos.x - startPos.x);
					//xのフリック量が正の値なら右、負の値なら左
					if (SignValueX > 0) {
						//RightSwipe
						print ("RIGHTswipeX is" + SignValueX.ToString());
						text.text = "RightSwipe";
					} else if (SignValueX < 0) {
						//LeftSwipe
						print ("LEFTswipeX is" + SignValueX.ToString());
						text.text = "LEFTSwipe";
					}
				}

				//2つの座標からYのフリック量を計算し、minSwipeDistYを超えているかどうか判定
				swipeDistY = (new Vector3(0, endPos.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
				// When this check also passes, its text replaces the horizontal result.
				if (swipeDistY > minSwipeDistY) {
					SignValueY = Mathf.Sign(endPos.y - startPos.y);
					//SignValueYに正負の方向を代入する
					if (SignValueY > 0) {
						//UPSwipe
						print ("UPswipeY is" + SignValueY.ToString());
						text.text = "UPSwipe";
					} else if (SignValueY < 0) {
						//DownSwipe
						print ("DOWNswipeY is" + SignValueY.ToString());
						text.text = "DownSwipe";
					}
				}
			}
		}
	}

}
