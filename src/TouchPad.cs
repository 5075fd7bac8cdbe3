/*
 * Spawns touch feedback under this object. On each new touch it creates an effect whose Animator
 * flag "enable" is true only over a FieldCoin collider or an interactable UI button. While a touch
 * moves, it spawns a particle on about half of the frames. touching tracks the most recently
 * processed began or ended phase, and GetTouch reports it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TouchPad : MonoBehaviour
{
    //受け取るprefab。
    public GameObject effectPrefab;
    public GameObject effectParticlePrefab;
    private bool touching = false;	// タッチ状態を保持しておく

    public Vector3 touchPosition;

    //エフェクトを同時再生させるインスタンス用の配列
    private GameObject[] effectInstance = new GameObject[100];

	void Start ()
	{
		Input.multiTouchEnabled = true;
	}

	void Update ()
	{
        // タッチ数分ループ
        int i = 0;
        // i advances once per foreach step, so GetTouch(i) matches the current touch and the while
        // loop ends after one pass.
        while (i < Input.touchCount)
        {
            Touch[] touches = Input.touches;
            foreach (Touch touch in touches)//タッチごとにエフェクトを出す
            {
                // タッチ座標からワールド座標に変換
				Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 10));

                // タッチ開始時にエフェクトを生成
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
					// Instances are stored by fingerId, which indexes the 100-slot array; a later
					// touch with the same finger overwrites the slot.
					effectInstance[touch.fingerId] = Instantiate(effectPrefab, worldPos, transform.rotation) as GameObject;
					effectInstance[touch.fingerId].transform.parent = transform;

					// worldPos is 10 units in front of the camera; the UI test uses the raw screen
					// position.
					if(IsInteractableColliderHit(worldPos) || IsIntaractableButtonHit(touch.position)){
						effectInstance[touch.fingerId].GetComponent<Animator>().SetBool("enable",true);
					}else{
						effectInstance[touch.fingerId].GetComponent<Animator>().SetBool("enable",false);
					}
					effectInstance[touch.fingerId].GetComponent<Animator>().enabled = true;

					touching = true;	// Began Touches

                }
                // 移動中はパーティクルを出す
                if (Input.GetTouch(i).phase == TouchPhase.Moved)
                {
					// Random.value is in [0,1], so a particle is spawned on roughly half of the
					// move frames.
					if(Random.value < 0.5){
						GameObject effectParticle = Instantiate(effectParticlePrefab, worldPos, transform.rotation) as GameObject;
						effectParticle.transform.parent = transform;
					}
                }
                if (Input.GetTouch(i).phase == TouchPhase.Ended
                            || Input.GetTouch(i).phase == TouchPhase.Canceled)
                {
				// With several touches, whichever touch is processed last sets the flag.
				touching = false;	// Ended touches
                }
                i++;
            }
        }



	}

	public bool IsInteractableColliderHit (Vector3 hitPos)
	{
		// Only the first 2D collider hit along the ray counts, and it must carry the FieldCoin
		// tag.
		RaycastHit2D hitData = Physics2D.Raycast (hitPos, -Vector3.forward);
		if (hitData.transform != null && hitData.transform.tag == "FieldCoin") {
			return true;
		}
		return false;
	}


	//クリック位置からヒットレイを飛ばし、それに触れた一番手前のボタンが Button コンポーネントを持っており、且つinteractableがtrueなら
	public bool IsIntaractableButtonHit (Vector3 _scrPos)
	{
		PointerEventData pointer = new PointerEventData (EventSystem.current);
		pointer.position = _scrPos;
		List<RaycastResult> results = new List<RaycastResult> ();
		EventSystem.current.RaycastAll (pointer, results);
		// Returns true for the first result in the list that has a Button with interactable set.
		for(int i = 0; i < results.Count; ++i)
		{
			if((results[i].gameObject.GetComponent<Button>())             //ボタンならばtrue
			   &&
			   (results[i].gameObject.GetComponent<Button>().interactable))  //interactableがtrueならば
			   {
                return true;
			   }
		}
		return false;
	}

	/// <summary>
	/// Reports the flag left by the most recent began, ended or canceled touch.
	/// </summary>
	public bool GetTouch ()
	{
		return touching;
	}


}
