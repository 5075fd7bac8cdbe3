/*
 * A flying monster that bobs between its start height and flyingHeight above it while two
 * WheelJoint2D wing motors swing back and forth. Each physics tick checks death first: tilting
 * past the collider's tipping angle kills it, switches the wing motors off and sets gravity scale
 * 4 on its body and wings so it falls. Once dead it is held active until its body comes to rest.
 */
using UnityEngine;

public class FlyingMonsterBehavior : MonsterBehavior {

	float saveAngle;
	bool up = true;
	public float flyingSpeed=1f, flyingHeight=3f, wingAngle=30f, wingRotateSpeed = 200f;
	/// <summary>
	/// Replaced in Start by this object's WheelJoint2D components. At least two are needed, and
	/// wings[0] starts on leftWingMotor.
	/// </summary>
	WheelJoint2D[] wings = new WheelJoint2D[2];
	JointMotor2D leftWingMotor, rightWingMotor;
	float startPointY;
	void Awake(){
		activeTransform = this.transform;
	}
	
	// Use this for initialization
	void Start () {
		initializeMonster ();

		float aptBoxColliderHeight = this.transform.GetComponent<BoxCollider2D> ().size.y * this.transform.localScale.y/2;
		float aptBoxColliderWidth = this.transform.GetComponent<BoxCollider2D> ().size.x * this.transform.localScale.x/2;
		saveAngle =  aptBoxColliderWidth / aptBoxColliderHeight;
		wings = this.transform.GetComponents<WheelJoint2D> ();
		winningNodeOffset = new Vector3 (0f, aptBoxColliderHeight + 2.2f, 0f);
		// JointMotor2D is a struct, so each joint keeps its own copy. Swapping motors later means
		// assigning a whole motor again.
		leftWingMotor.motorSpeed = wingRotateSpeed;
		leftWingMotor.maxMotorTorque = 10000f;
		rightWingMotor.motorSpeed = -wingRotateSpeed;
		rightWingMotor.maxMotorTorque = 10000f;
		wings [0].motor = leftWingMotor;
		wings [1].motor = rightWingMotor;
		startPointY = this.transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate()
	{
		deathRecognition ();
		activeRecognition ();
		if(!death)
			flyingMotion ();
		if(faceHero == true){
			winning ();
		}
	}

	void deathMotion(){
		wings [0].useMotor=false;
		wings [1].useMotor=false;
		this.transform.GetComponent<Rigidbody2D> ().gravityScale = 4;
		wings [0].connectedBody.transform.GetComponent<Rigidbody2D> ().gravityScale = 4;
		wings [1].connectedBody.transform.GetComponent<Rigidbody2D> ().gravityScale = 4;
	}
	void flyingMotion(){
		//일정 각도 이상 움직이지 않도록 조절
		if(!gameManager.lose){
			// The monster reverses at the top or bottom of its range and moves flyingSpeed times
			// 0.1 per tick. With the defaults, that is about 30 ticks from bottom to top.
			if(this.transform.position.y - startPointY >= flyingHeight)
				up = false;
			else if(this.transform.position.y - startPointY <= 0)
				up = true;
			if(up)
				this.transform.position += new Vector3(0f, flyingSpeed, 0f)*0.1f;
			else
			{
				this.transform.position += new Vector3(0f, -flyingSpeed, 0f)*0.1f;
			}
		}

		// A wing angle in [30, 90] switches to the negative-speed motor, and an angle in [270,
		// 330] switches to the positive one. The two ranges never overlap, which makes the wing
		// swing back and forth.
		if(wings[0].connectedBody.transform.eulerAngles.z >= 30)
		{
			if(wings[0].connectedBody.transform.eulerAngles.z <= 90)
			{
				wings[0].motor = rightWingMotor;
			}
		}

		if(wings[0].connectedBody.transform.eulerAngles.z <= 360 - 30)
		{
			if(wings[0].connectedBody.transform.eulerAngles.z >= 270)
			{
				wings[0].motor = leftWingMotor;
			}
		}


		if(wings[1].connectedBody.transform.eulerAngles.z <= 360 - 30)
		{
			if(wings[1].connectedBody.transform.eulerAngles.z >= 270)
			{
				wings[1].motor = leftWingMotor;
			}
		}

		if(wings[1].connectedBody.transform.eulerAngles.z >= 30)
		{
			if(wings[1].connectedBody.transform.eulerAngles.z <= 90)
			{
				wings[1].motor = rightWingMotor;
			}
		}
	}
	
	void deathRecognition(){
		if(Mathf.Abs(Mathf.Tan (this.transform.eulerAngles.z * Mathf.Deg2Rad)) > saveAngle && !death && !gameManager.lose)
		{
			setDeath(true);
			deathMotion();
		}
	}
	
	void activeRecognition(){
		// When the monster is dead and at rest, this tick first sets it active and then back to
		// inactive.
		if(death){
			setActive(true);
		}
		if(active){
			if (Mathf.Abs(this.transform.GetComponent<Rigidbody2D>().angularVelocity) <= 0.0001f)
			{
				if(Mathf.Abs(this.transform.GetComponent<Rigidbody2D>().velocity.x) <= 0.0001f)
				{
					if(Mathf.Abs(this.transform.GetComponent<Rigidbody2D>().velocity.y) <= 0.0001f)
						setActive(false);
				}
			}

		}
	}

	public override void releaseKinematic(){
		this.transform.GetComponent<Rigidbody2D> ().isKinematic = false;
	}

	/// <summary>
	/// Plays the impact sound only when the other body's squared speed exceeds 0.3 (about 0.55
	/// units per second) and its gravity is not zero. Any matching-tag contact restarts the
	/// one-second throttle.
	/// </summary>
	void OnCollisionEnter2D(Collision2D other){
		if(Camera.main.GetComponent<CameraMove>().focusFlag){
			if(!death && Time.time > nextCollision)
			{
				if(other.transform.tag == "fieldObject" || other.transform.tag == "monster" || other.transform.tag == "Item")
				{
					if(other.transform.GetComponent<Rigidbody2D>().gravityScale != 0)
					{
						if(other.transform.GetComponent<Rigidbody2D>().velocity.sqrMagnitude > 0.3f && soundFlag)
						{
							playMonsterSE(1);
						}
					}
					nextCollision = Time.time + 1f;
				}
			}
		}
	}
}
