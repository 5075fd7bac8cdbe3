/*
 * A cannon monster that becomes active once its rotation reaches 180 degrees, snaps to its
 * shooting angle, and fires a single bullet. Every frame, Update runs recognition, the angle
 * clamp, the pending shot and the stopper hand-off, in that order. Touching the child named
 * Stopper arms the shot. After fireTime seconds the bullet is spawned, and the cannon dies unless
 * the game is lost.
 */
using UnityEngine;

public class CannonBehavior : MonsterBehavior {

	public GameObject BulletPrefab;
	public GameObject Gun, cannonStopper;
	public Vector3 shootAngle = new Vector3 (0,0,75);
	public float shootTime;
	public float fireTime = 1;
	public Rigidbody2D rb;
	bool shooting;
	private int CanonSeCount;

	void Awake(){
		rb = this.GetComponent<Rigidbody2D>();
		activeTransform = this.transform;
	}
	
	// Use this for initialization
	void Start () {
		initializeMonster ();
		Gun = this.transform.FindChild ("Gun").gameObject;
		cannonStopper = this.transform.FindChild ("Stopper").gameObject;
		winningNodeOffset = new Vector3 (cannonStopper.transform.position.x - this.transform.position.x, 4f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		// CanonSeCount never resets, so this rolling sound plays at most once per cannon.
		if (rb.velocity.x > 0.5f && CanonSeCount == 0) {
			SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE (48);
			CanonSeCount++;
		}

		activeRecognition ();
		fixCannonAngle ();
		if (shooting)
			shootBullet ();
		if (faceHero)
			stopperFaceHero ();
	}

	void activeRecognition(){
		if(!death && !active){
			if(this.transform.eulerAngles.z >= 180 ){
				setActive(true);
			}
		}

		if(Mathf.Abs(this.transform.GetComponent<Rigidbody2D>().angularVelocity) <= 0.5f && active && !shooting){
			setActive(false);
		}

		if(death){
			setActive(false);
		}
	}

	void shootBullet(){

		// Fires fireTime seconds after the first stopper contact; with the default of 1, that is
		// one second later.
		if(shooting && Time.time > shootTime + fireTime){
			//총알을 만듬
			Instantiate(BulletPrefab, Gun.transform.position, this.transform.rotation);

			SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE (19);
			shooting = false;
			if(!gameManager.lose){
				setDeath(true);
			}
		}
	}

	void fixCannonAngle(){
		// With the default shootAngle of 75, offsetAngle is 285. Any rotation in (270, 285] is
		// snapped to exactly 285 and rotation is then frozen.
		float offsetAngle = 360 - shootAngle.z;

		if(this.transform.eulerAngles.z > 270)
		{
			if(this.transform.eulerAngles.z <= offsetAngle)
			{
				this.transform.eulerAngles = new Vector3(0f, 0f, 360) - shootAngle;
				this.transform.GetComponent<Rigidbody2D>().freezeRotation = true;
			}
		}
	}

	public override void releaseKinematic(){
		this.transform.GetComponent<Rigidbody2D> ().isKinematic = false;
	}

	void stopperFaceHero(){
		cannonStopper.transform.GetComponent<MonsterBehavior> ().faceHero = true;
	}

	void OnCollisionEnter2D(Collision2D other){
		if(!death){
			if(other.transform.name == "Stopper" && !shooting){
				shooting = true;
				shootTime = Time.time;
			}
			if(Camera.main.GetComponent<CameraMove>().focusFlag){
				if(other.transform.tag == "fieldObject" || other.transform.tag == "monster" || other.transform.tag == "Item"){
					if(Time.time > nextCollision && other.transform.GetComponent<Rigidbody2D>().gravityScale != 0){
						if(other.transform.GetComponent<Rigidbody2D>().velocity.sqrMagnitude > 0.3f && soundFlag){
							playMonsterSE(1);
						}
					}
				}
			}
			// The timer is pushed forward on every collision while the cannon is alive, even when
			// no sound played. Repeated contacts keep the impact sound throttled.
			nextCollision = Time.time + 1f;
		}

	}
}
