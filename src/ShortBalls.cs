/*
 * Marks a ball active while it moves right or falls faster than 0.3, and keeps active balls in
 * gameManager.activated.
 */
using UnityEngine;

public class ShortBalls : MonoBehaviour {
	public int BallID;
	public bool active = false;
	private float minActiveSpeed = 0.3f;
	// Use this for initialization
	void Start () {
	
	}

	void Update(){
		//arrayが空の場合、アイテムがアクティブな場合（動き始めた）
		if (active && !gameManager.activated.Contains (transform)) {
			// Inserted at the front only when the list is empty or its front lies left of this
			// ball: a front at x 2 with the ball at x 5 inserts, while a front at x 7 waits a
			// frame.
			Transform temp = gameManager.activated.Count > 0 ? gameManager.activated[0] as Transform : null;
			if (gameManager.activated.Count == 0 || temp.position.x < transform.position.x) {
				gameManager.activated.Insert (0, transform);
			}
		}
		//止まった後、アクティブなリストから取り除く
		if (!active) {
			gameManager.activated.Remove (transform);
		}
	}


	// アクティブを実施する条件のために毎フレーム
	void FixedUpdate () {
		//重さを足場しない状態に置くと最初にアイテムの運動が始める
		//移動スピード関数を足してトリガーの真偽値の状態を変化する
		//速度のY軸が-0.3以下、X軸が0.3以上
		if(GetComponent<Rigidbody2D>().velocity.x >= minActiveSpeed || GetComponent<Rigidbody2D>().velocity.y <= -minActiveSpeed){
			active = true;
	
		} else {
			active = false;
		}
	}
}
