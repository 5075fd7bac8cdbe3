/*
 * Moves the hero right by fixed steps while StageManager's CameraMove is set, and turns trigger
 * contacts into flags that the next physics step consumes. Contacts record the ground slope, start
 * and end parabolic jumps, and trigger a fall, which throws one sword and deactivates the hero.
 * Edge-collider contact with a monster or stopper sets gameManager.lose and spawns one winning
 * animation. While the last boss is active, the hero's height is pinned and its speed is raised
 * whenever the camera runs far ahead.
 */
using UnityEngine;

public class HeroAction : MonoBehaviour {
	public GameObject sword; //ソード
	public float speedX = 2.0f; //ヒーローの動く速さ
	public GameObject lastShooting;
	public GameObject MonsterWinning;
	public bool fall = false; //落下フラグ
	public bool fallen = false; // 落下後フラグ
	public bool move = true; //移動するフラグ
	public bool throwSword = false; //剣の投擲フラグ
	public Vector3 throwPoint; // 剣の投擲ポイント
	public bool active = true; //ヒーローが活動しているかどうかのフラグ
	private float groundHeight; //地面の高さ
	private float heroHeight; //ヒーローの高さ
	private float speedY; //ヒーローが坂道を登るとき使うY変位
	//Quadrationary_Casting　軌道パラメータ変数定義
	private Vector2 point1;
	private Vector2 point2; 
	private Transform jumpStart; 
	private Transform jumpHighest; 
	private Transform jumpTarget;

	public bool jump = false;
	public GameObject lastEnemy;
	public float waitingTime = 1;
	public float timeSpeed = 1.0f;
	private bool finalAttack = false;
	private float halfWidth;

	GameObject monsterWinningAnimation = null; 
	// Use this for initialization
	void Start () {
		active = true;
		GetComponent<Rigidbody2D>().freezeRotation = true;
		//当たり判定からヒーローの高さを割り出す
		heroHeight = GetComponent<BoxCollider2D>().size.y * transform.localScale.y / 2;
		SpriteRenderer rend = GetComponent<SpriteRenderer> ();

		// Half the sprite's world width, taken from its renderer bounds and used as slack in the
		// boss-phase catch-up test.
		this.halfWidth = (rend.bounds.max.x - rend.bounds.min.x) / 2;
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void FixedUpdate(){
		if (GameObject.Find ("StageManager").GetComponent<StageManager>().CameraMove) {
			//移動フラグがtrue、且つfallenフラグがfalseの場合、ヒーローが右へ移動
			if (move & !fallen) {
				// Kinematic and trigger, so physics forces do not push the hero and contacts
				// arrive through OnTriggerEnter2D.
				GetComponent<Rigidbody2D> ().isKinematic = true;
				GetComponent<BoxCollider2D> ().isTrigger = true;
				// Moves a fixed 0.05 of speed per physics step, not scaled by deltaTime; with
				// speedX 2 that is 0.1 units right.
				transform.position += Vector3.right * speedX * 0.05f;
				transform.position += Vector3.up * speedY * 0.05f;
			}
			//落下フラグがtrue、且つactiveフラグがtrueの場合、ヒーローが落下
			if (fall & active) {
				// Fall is consumed once: fallen keeps the walk above off, and throwSword makes the
				// next block throw within this same step.
				fall = false;
				fallen = true;
				throwSword = true;
			}
			//剣の投擲フラグがtrue、且つactiveフラグがtrueの場合、剣を投げる
			if (throwSword & active) {
				//主人公が左に移動する都合によって、若干な補正が必要する
				throwPoint = new Vector3 (transform.position.x - 0.1f, transform.position.y + 0.1f, transform.position.z);
				Instantiate (sword, throwPoint +  new Vector3 (3.0f, -0.8f, 1.5f), transform.rotation);
				throwSword = false;
				// Clearing active blocks any further fall or throw handling, so only one sword is
				// spawned.
				active = false;
			} 

			if (jump) {

				//Quadrationary_Casting　軌道上の各場所を計算

				float x1 = point1.x;
				float x2 = point2.x;
				float y1 = point1.y;
				float y2 = point2.y;

				// x is the collider's right edge, measured from the apex.
				float x = (transform.position.x + GetComponent<BoxCollider2D> ().offset.x * transform.localScale.x + GetComponent<BoxCollider2D> ().size.x * transform.localScale.x / 2 - jumpHighest.position.x); 
				// Quadratic through the origin (the apex) and both the start and target points, so
				// x1 and x2 must be nonzero and must differ. Example: start (-2,-1) and target
				// (2,-1) give y = -0.25x², which is -1 at x = -2.
				float y = (y1 * x2 - y2 * x1) / (x1 * x2 * (x1 - x2)) * x * x + (y1 / x1 - (y1 * x2 - y2 * x1) / (x2 * (x1 - x2))) * x;

				// Shifts the hero vertically so that its collider's bottom edge, measured from the
				// apex, equals y.
				transform.position += new Vector3 (0, y - (transform.position.y + GetComponent<BoxCollider2D> ().offset.y * transform.localScale.y - GetComponent<BoxCollider2D> ().size.y * transform.localScale.y / 2 - jumpHighest.position.y), 0);
			}
		}

		if (lastEnemy != null && lastEnemy.name == "lastBoss" && lastEnemy.GetComponent<kingBehavior> ().active) {


			transform.position = new Vector3 (transform.position.x, -6.45f, transform.position.z);
		
			// If the camera is more than halfWidth plus 10 times aspect ahead, e.g. 0.5 + 16 =
			// 16.5 units at aspect 1.6, the hero switches to fast catch-up speed.
			if ( Camera.main.transform.position.x - transform.position.x > this.halfWidth +10*Camera.main.aspect ) {
				speedX = 50;
			} else {
				speedX = 2;
			}
		}
		if (finalAttack) {
			Instantiate (lastShooting, transform.FindChild ("throwPoint").position, new Quaternion (0, 0, 0, 0));
			finalAttack = false;
		}
	

	}
	//当たり判定があった場合
	void OnTriggerEnter2D(Collider2D other){
		// IsTouching tells which of the hero's colliders met other: the box handles terrain
		// markers and the edge collider handles monsters.
		if( GetComponent<BoxCollider2D>().IsTouching(other) ){
			//地面についたとき、地面の高さ及び坂みちの場合、上カーブ!の場合
			if(other.tag == "ground"){
				groundHeight = other.transform.position.y;
				//Y変位=ヒーローのX変位／タンジェント角度 
				speedY = Mathf.Tan(Mathf.PI / 180 * other.transform.eulerAngles.z) * speedX;
			}
			//接点がStartpointの場合
			if(other.name.IndexOf("startPoint") >= 0 && !jump){ 
				jump = true;
				jumpStart = other.transform;
				jumpHighest = other.transform.parent;
				jumpTarget = other.transform.parent.FindChild("targetPoint");
				//頂点基準の座標変換
				point1 = new Vector2(jumpStart.position.x - jumpHighest.position.x, jumpStart.position.y - jumpHighest.position.y);
				point2 = new Vector2(jumpTarget.position.x - jumpHighest.position.x, jumpTarget.position.y - jumpHighest.position.y);
			}
			//接点がtargetpointの場合
			if(other.name.IndexOf("targetPoint") >= 0 && jump){ 
				speedY = 0; 
				jump = false;
			}
			//接点がfallpointの場合
			if(other.name.IndexOf("fallPoint") >= 0 && active){ 
				fall = true;
				move = false;
			}
			if(other.name == "finalFallPoint"){ 
				fall = true;
				move = false;
				finalAttack = true;
			}
		}

		if( GetComponent<EdgeCollider2D>().IsTouching(other) ){
			if (other.tag == "monster" || other.tag == "Stopper") {
		
				Vector3 shootingOffset = new Vector3 ();

				MonsterBehavior monster = gameManager.getMonsterBehavior (other.transform);
				if (monster && !monster.death) {
					gameManager.lose = true;
					shootingOffset = monster.getNodeOffset ();
					monster.faceHero = true;
				}

				//ゲーム負けた後、HEROとのピットによって死んだ場合。
				if (gameManager.lose && monsterWinningAnimation==null) {
					if (other.name.IndexOf ("Boss") < 0) {
						monsterWinningAnimation = (GameObject)Instantiate (MonsterWinning, other.transform.position + shootingOffset, new Quaternion (0, 0, 0, 0));
					} 
				}
			}
		} 
	}
}
