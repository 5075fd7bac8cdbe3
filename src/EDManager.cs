/*
 * Plays the ending sequence. Start plays background music, hooks the tap button and calls PopUp,
 * which starts the NarrationEDt coroutine and shows the dialogue popup. The coroutine writes a
 * series of lines into description, each followed by a long wait that a tap on popUpTap cuts short
 * by starting the same enumerator again. It then fades the Blk panel to opaque, plays two sound
 * effects, fades the panel back out with the ED image enabled, and loads the Title scene. Both
 * fade coroutines use the shared alpha step and show or hide the same popup objects.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EDManager : MonoBehaviour {
	public CanvasRenderer talkPopUp;  //ポップアップのオブジェクト
	public Button popUpTap;
	public RectTransform FadeBlk;
	
	public Text description;


	private Image Blk;  //フェード用のパネル

    private Image ED;   //エンドロールのパネル

    //複数回ポップアップさせるのに使用
    private IEnumerator coroutineMethod;

	/// <summary>
	/// Amount of alpha added or removed on each fade tick; at 0.01, a full fade from 0 to 1 takes
	/// 100 ticks.
	/// </summary>
	private Color alpha = new Color(0, 0, 0, 0.01f);


	void Awake () {
		Blk = FadeBlk.GetComponent <Image> ();

		ED = GameObject.Find ("ED").GetComponent <Image> ();
	}

	void Start () {

		SampleSoundManager.Instance.PlayBGM (5, true);

		if(popUpTap != null) {
			popUpTap.gameObject.SetActive(true);
			//オブジェクトがnullでなければ、ボタンがクリックされた時にOnPopUpTapClickメソッドが呼ばれるようにする。 
			popUpTap.onClick.AddListener( OnPopUpTapClick );
		}
		PopUp ();

	}

	public void PopUp(){
		//ポップアップのオブジェクトのスケールを1にして表示する。
		NarrationED ();
				
		talkPopUp.gameObject.transform.localScale = new Vector3 (1,1,1);
	}

	/// <summary>
	/// coroutineMethod must already be set by NarrationED. Starting the same enumerator again
	/// resumes it past its current yield, so each tap moves to the next line.
	/// </summary>
	private void OnPopUpTapClick ()
	{
		//popUpTapが押されたらコルーチンを進める。
		StartCoroutine (coroutineMethod);
	}

	//エンドロール
	public void NarrationED(){
		talkPopUp.gameObject.SetActive (true);
		popUpTap.gameObject.SetActive (true);
		coroutineMethod = NarrationEDt ();

		StartCoroutine (coroutineMethod);
	}

	private IEnumerator NarrationEDt(){

		description.text = "就这样，【可可】和【尼亚】打倒了魔王。　　 ";
		talkPopUp.gameObject.SetActive (true);
		popUpTap.gameObject.SetActive (true);
		
		yield return new WaitForSeconds (1000.0f);
		
		description.text = "尼亚「居然这么好对付。」　　 ";
		
		yield return new WaitForSeconds (1000.0f);
		
		description.text = "可可「毕竟有我帮你嘛！哎嘿！」　　　 ";
		
		yield return new WaitForSeconds (1000.0f);
		
		description.text = "尼亚「你一直在摔跤呀。」　 ";
		
		yield return new WaitForSeconds (1000.0f);
		
		description.text = "可可「能赢不就好了～」　　　";
		
		yield return new WaitForSeconds (1000.0f);
		
		description.text = "勇者拖着长长的披风，举起剑说道。　　　　　　 ";
		
		yield return new WaitForSeconds (1000.0f);
		
		popUpTap.gameObject.SetActive (false);
		
		talkPopUp.gameObject.SetActive (false);
		
		// Started by name so it runs beside this coroutine; when the panel reaches full alpha it
		// shows one more line and reactivates the popup and button.
		StartCoroutine ("FadeOutBlack");
		
		yield return new WaitForSeconds (1000.0f);
		
		talkPopUp.gameObject.SetActive (false);
		
		popUpTap.gameObject.SetActive (false);
		
		yield return new WaitForSeconds (1.0f);
		
		SampleSoundManager.Instance.PlaySE (42);
		
		yield return new WaitForSeconds (1.0f);
		
		SampleSoundManager.Instance.PlaySE (44);
		
		StartCoroutine ("FadeInBlack");
		
		yield return new WaitForSeconds (1000.0f);
		
		
		
		Application.LoadLevel ("Title");
	}

	

		/// <summary>
		/// One 0.01 step every 0.03 s, so raising alpha from 0 to 1 takes about 3 s.
		/// </summary>
		private IEnumerator FadeOutBlack ()
		{
		while(true){
			if(Blk.color.a < 1)
			{
				yield return new WaitForSeconds (0.03f);
				Blk.color += alpha;
				
			}else{
				
				description.text = "可可「这就是我的『推倒法』！」　 ";
				
				popUpTap.gameObject.SetActive (true);
				
				talkPopUp.gameObject.SetActive (true);
				
				
				
				break;
				
			}
		}
		}
	
		/// <summary>
		/// One 0.01 step every 0.05 s, so lowering alpha from 1 to 0 takes about 5 s; the tap
		/// button comes back once alpha is no longer above 0.
		/// </summary>
		private IEnumerator FadeInBlack ()
		{
					
		ED.enabled = true;
		
		while(true){
			if(Blk.color.a > 0)
			{
				yield return new WaitForSeconds (0.05f);
				Blk.color -= alpha;
				
			}else{
				popUpTap.gameObject.SetActive (true);
				break;
				
			}
		}
	
		}

}
