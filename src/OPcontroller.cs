/*
 * Once BlackPanelStart seconds have passed since load, shows the black panel and moves this object
 * up until its local y passes 40. It then hides the long-press text and shows the stage button,
 * and the first click plays a sound and loads scene 1 a second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OPcontroller : MonoBehaviour
{
	private Image BkPanel;
	private Image toStage;
	private Text longPush;
	public int BlackPanelStart;
	private float speed;
	private bool textFlag;
	private bool touchControll = true;

	// Use this for initialization
	void Start ()
	{
		BkPanel = GameObject.Find ("BlackPanel").GetComponent <Image>();
		toStage = GameObject.Find ("toStage1").GetComponent <Image>();
		longPush = GameObject.Find ("LongPush").GetComponent<Text> ();
		textFlag = true;
		speed = 0.03f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Time.timeSinceLevelLoad > BlackPanelStart){
			BkPanel.enabled = true;
			if(!textFlag){
				//１ステージに飛ぶボタンを生成
				transform.localPosition = new Vector3 (transform.localPosition.x, 40, transform.localPosition.z);
				toStage.enabled = true;
				if (Input.GetMouseButtonDown (0)&&touchControll) {
					// Ensures that only one load coroutine starts.
					touchControll = false;
					//SEを鳴らす
					SampleSoundManager.Instance.PlaySE(0);
					StartCoroutine ("LoadScene");
				}

			//ここまで
			}else{
				//長押しをうながすテキストアニメーション
				transform.Translate(Vector3.up * speed * Time.deltaTime * 60);

				if(transform.localPosition.y > 40){
					textFlag = false;
					longPush.enabled = false;
				}
			}

			if(Input.GetMouseButton(0)){
				speed = 0.1f;
			}else{
				speed = 0.03f;
			}
		}
	}
	IEnumerator LoadScene(){
		yield return new WaitForSeconds (1f);
		Application.LoadLevel("1");
	}
}
