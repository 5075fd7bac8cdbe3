/*
 * Drives a telescoping antenna monster built from four child segments joined by SliderJoint2D
 * components. Once the base leans past its tipping angle, each physics tick runs activeMotion,
 * which extends the segments one after another and uses stage to decide which one moves. After the
 * last segment is locked, the monster dies unless the game is already lost. The separate winning
 * routine extends the top segment and shows the winning sprite once the hero has faced the monster
 * long enough.
 */
using UnityEngine;

public class AntennaMonsterBehavior : MonsterBehavior {

	/// <summary>
	/// These are overwritten in Awake by looking up children by name, so all four named children
	/// must exist.
	/// </summary>
	public Transform head, body2, body1, aBase;
	public int stage; //stage1 = 첫번째 팔 동작, stage2 = 두번째 팔 동작, stage3 = 안테나머리 동작, stage0 = 발동전의 상태
	Vector2 baseAnchor = new Vector2(0f, 8.5f), body1Anchor = new Vector2(0f, 8.5f), body2Anchor = new Vector2(0f, 7.2f);
	JointTranslationLimits2D baseLimit, body1Limit, body2Limit;
	float saveAngle;
	
	// Use this for initialization
	void Awake(){
		head = this.transform.FindChild ("AntennaHead");
		body2 = this.transform.FindChild ("AntennaBody2");
		body1 = this.transform.FindChild ("AntennaBody1");
		aBase = this.transform.FindChild ("AntennaBase");
		activeTransform = head;
	}
	// Use this for initialization
	void Start () {
		initializeMonster ();

		float aBaseBoxColliderHeight = aBase.transform.GetComponent<BoxCollider2D> ().size.y * aBase.transform.localScale.y / 2f;
		float aBaseBoxColliderWidth = aBase.transform.GetComponent<BoxCollider2D> ().size.x * aBase.transform.localScale.x / 2f;
		// Half-width over half-height of the base collider. This is the tangent of the tilt at
		// which a box resting on a corner has its center past that corner; for example, a 2 by 4
		// collider gives 0.5, about 26.6 degrees.
		saveAngle = aBaseBoxColliderWidth / aBaseBoxColliderHeight;

		baseLimit.min = 0f;
		baseLimit.max = 0f;
		body1Limit.min = 0f;
		body1Limit.max = 0f;
		body2Limit.min = 0f;
		body2Limit.max = 0f;

		winningNodeOffset = new Vector3 (0f, aBaseBoxColliderHeight * 3f + 3f, 0f);
		ItemSettingPoint = this.transform.FindChild ("ItemSettingPoint").position;
	}
	
	// Update is called once per frame
	void Update () {

	}

	void FixedUpdate(){
		activeRecognition ();
		if(faceHero == true)
			winning ();

	}

	void activeRecognition(){
		// Abs makes a lean in either direction count. The check stops once the monster is dead,
		// which ends the extension sequence.
		if(Mathf.Abs (Mathf.Tan (aBase.transform.eulerAngles.z * Mathf.Deg2Rad)) > saveAngle && !death)
		{
			setActive (true);
			activeMotion();
		}
	}

	void activeMotion(){
		// While stage still matches, a segment's motor runs until its joint reports the upper
		// limit. The segment is then locked at its anchor with zero limits and the next collider
		// is enabled. Because stage only moves forward, finished segments are simply re-locked on
		// later ticks.
		if(aBase.transform.GetComponent<SliderJoint2D>().limitState != JointLimitState2D.UpperLimit && stage == 0){
			aBase.transform.GetComponent<SliderJoint2D>().useMotor = true;
		}else{
			if(stage == 0)
				stage = 1;
			body1.GetComponent<BoxCollider2D>().enabled = true;
			aBase.transform.GetComponent<SliderJoint2D>().anchor = baseAnchor;
			aBase.transform.GetComponent<SliderJoint2D>().limits = baseLimit;
			aBase.transform.GetComponent<SliderJoint2D>().useMotor = false;
			if(body1.transform.GetComponent<SliderJoint2D>().limitState != JointLimitState2D.UpperLimit && stage == 1){
				body1.transform.GetComponent<SliderJoint2D>().useMotor = true;
			}else{
				if(stage == 1)
					stage = 2;
				body2.GetComponent<BoxCollider2D>().enabled = true;
				body1.transform.GetComponent<SliderJoint2D>().anchor = body1Anchor;
				body1.transform.GetComponent<SliderJoint2D>().limits = body1Limit;
				body1.transform.GetComponent<SliderJoint2D>().useMotor = false;
				if(body2.transform.GetComponent<SliderJoint2D>().limitState != JointLimitState2D.UpperLimit && stage == 2){
					body2.transform.GetComponent<SliderJoint2D>().useMotor = true;
				}else{
					stage = 3;
					head.GetComponents<BoxCollider2D>()[0].enabled = true;
					body2.transform.GetComponent<SliderJoint2D>().anchor = body2Anchor;
					body2.transform.GetComponent<SliderJoint2D>().limits = body2Limit;
					body2.transform.GetComponent<SliderJoint2D>().useMotor = false;

					// The monster and its direct children are retagged as Field. Nothing deeper in
					// the hierarchy is retagged.
					if(!gameManager.lose){
						setDeath(true);
						setActive(false);
						this.transform.tag = "Field";
						aBase.GetComponent<antennaBaseSE>().enabled = false;
						for(int i = 0; i < this.transform.childCount; i++)
						{
							this.transform.GetChild(i).tag = "Field";
						}
					}
				}
			}
		}
	}

	//바라보았을 때의 연출
	void winning(){
		//1초 동안 바라 보아야 연출함
		if(faceHeroTime < 0f)
			faceHeroTime = Time.time;
		else
		{
			if(Time.time - faceHeroTime >= 1f)
			{
				// Same extend-then-lock step as the last stage. Clearing faceHero stops
				// FixedUpdate from calling winning again.
				if(body2.transform.GetComponent<SliderJoint2D>().limitState != JointLimitState2D.UpperLimit){
					body2.transform.GetComponent<SliderJoint2D>().useMotor = true;
				}else{
					body2.transform.GetComponent<SliderJoint2D>().anchor = body2Anchor;
					body2.transform.GetComponent<SliderJoint2D>().limits = body2Limit;
					body2.transform.GetComponent<SliderJoint2D>().useMotor = false;
					changeSprite(1);
					faceHero = false;
				}
			}
		}
	}
	public override void releaseKinematic(){
		head.GetComponent<Rigidbody2D> ().isKinematic = false;
		body1.GetComponent<Rigidbody2D> ().isKinematic = false;
		body2.GetComponent<Rigidbody2D> ().isKinematic = false;
		aBase.GetComponent<Rigidbody2D> ().isKinematic = false;
	}

	void changeSprite(int state){
		switch(state){
		case 0: head.transform.GetComponent<SpriteRenderer>().sprite = deadSprite; break;
		case 1: head.transform.GetComponent<SpriteRenderer>().sprite = winningSprite; break;
		}
	}
}
