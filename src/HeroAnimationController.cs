/*
 * Sets the hero Animator's walk and fall bools from stage state, trigger contacts and public shift
 * methods, and plays sounds. When the animator reaches HeroWalkWithoutSword it clears
 * HeroAction.fallen. In that state, touching the thrown sword clone clears fall and destroys the
 * sword.
 */
using UnityEngine;

public class HeroAnimationController :MonoBehaviour {
	//アニメーター：ヒーローにアタッチ
	public Animator HeroAnimator;
	//ステージマネージャー：StageMa
	public GameObject StageManager;
	//歩く初期化フラグ
	private bool walkFlag = true;
	//アクションスクリプト
	public HeroAction heroAction;

	//アニメーションクリップ：Unityからそれぞれ入れる
	public AnimationClip walk;
	public AnimationClip tumble;
	public AnimationClip walk_outsword; 

	private int throwCount;

	// Use this for initialization
	void Start () {
		// Overwrites any inspector value with the HeroAction on the object named Hero.
		heroAction = GameObject.Find ("Hero").GetComponent<HeroAction> ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	void FixedUpdate(){
		if (StageManager.GetComponent<StageManager>().CameraMove) {
			//モンスターに倒したあと/落下剣に命中後
			if ( HeroAnimator.GetBool("fall") && heroAction.move) {
				HeroAnimator.SetBool ("walk", true);
			}
			//新しい落下後が終わった
			if (HeroAnimator.GetCurrentAnimatorStateInfo (0).IsName ("HeroWalkWithoutSword") && heroAction.fallen ) {
				heroAction.fallen = false;
			}
		}
		//HEROが倒した、画面に見える場合
		if (gameManager.lose) {
			// A hero no more than half the view width behind the camera centre counts as visible,
			// e.g. within 8 units at size 5 and aspect 1.6.
			if (Camera.main.transform.position.x - GameObject.Find ("Hero").transform.position.x <= Camera.main.orthographicSize * Camera.main.aspect) {
				HeroAnimator.SetBool ("walk", false);
				HeroAnimator.SetBool ("fall", true);
			}
		}
	}
	//落下アニメーション又は剣を拾うかどうかの当たり判定
	void OnTriggerEnter2D(Collider2D other){
		if(other.name.IndexOf("fallPoint") >= 0 && !HeroAnimator.GetBool("fall")){
			HeroAnimator.SetBool("walk", false);
			HeroAnimator.SetBool("fall", true);
		}
		//剣と主人公の当たり判定
		if( GetComponent<BoxCollider2D>().IsTouching(other) ){
			if(other.name == "sword(Clone)"){
				//剣なしで歩いている状態
				if(HeroAnimator.GetCurrentAnimatorStateInfo(0).IsName("HeroWalkWithoutSword")){
					HeroAnimator.SetBool("fall", false);
                    Destroy(other.gameObject);
				}
			}}
		// finalFallPoint needs a box-collider contact, unlike fallPoint above.
		if( GetComponent<BoxCollider2D>().IsTouching(other) ){
			if(other.name.IndexOf("finalFallPoint") >= 0 && !HeroAnimator.GetBool("fall")){
				HeroAnimator.SetBool("walk", false);
				HeroAnimator.SetBool("fall", true);
			}}
	}

	public void shiftGetUp(){
		HeroAnimator.SetBool("walk", true);
		HeroAnimator.SetBool("fall", true);
	}

	public void shiftWaiting(){
		HeroAnimator.SetBool("walk", false);
		HeroAnimator.SetBool("fall", false);
	}

	public void shiftWalking(){
		HeroAnimator.SetBool("walk", true);
		HeroAnimator.SetBool("fall", false);
	}

	public void shiftTumble(){
		HeroAnimator.SetBool("walk", false);
		HeroAnimator.SetBool("fall", true);
	}
	//Soundの音再生する関数 SampleSoundManagerの関数を呼び出して
	private void WalkSoundPlay(int intParam){
		// TumbleSoundPlay clears this for good, which silences walking sounds afterwards.
		if (walkFlag == true) {
			SampleSoundManager.Instance.PlaySE(36);
		}
	}

	private void TumbleSoundPlay(float floatParam){
		SampleSoundManager.Instance.PlaySE(44);
		walkFlag = false;
	}

	private void ThrowSoundPlay(float floatParam2){
		SampleSoundManager.Instance.PlaySE(42);
		// The second sound plays only on the first call.
		if(throwCount < 1){
			SampleSoundManager.Instance.PlaySE(43);
			throwCount = throwCount + 1 ;
		}
	}
}
