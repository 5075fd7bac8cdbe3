/*
 * Lets other code activate one star or remove its GameObject.
 */
using UnityEngine;

public class Stars : MonoBehaviour
{ //一つの星に対してのスクリプト

    public void PlayAnimation(){ //時間差を付けてポップ・アニメーションをさせる
		gameObject.SetActive (true);
	}

	public void Destroy(){ //自分を消すためのメソッド
		Destroy (gameObject);
	}



}
