/*
 * An elevator monster made of a head child and a body child. Once releaseKinematic arms it, a
 * non-elevator field object, item or monster entering its trigger starts it rising. It moves up
 * each physics tick until it has risen its own height, then dies (unless the game is lost) and
 * deactivates. Facing the hero for one second swaps the head to the winning sprite.
 */
using UnityEngine;

public class ElevatorMonsterBehavior : MonsterBehavior {

	Transform head, body;
	float startPoint, height;
	public float speed = 0.5f;
	bool standBy;

	void Awake(){
		head = this.transform.GetChild (0);
		body = this.transform.GetChild (1);
		activeTransform = head;
	}
	// Use this for initialization
	void Start () {
		initializeMonster ();
		startPoint = this.transform.position.y;
		// Height is the combined collider heights times the vertical scale. For example, scale 2
		// with sizes 1 and 3 gives 8, which at the default speed is reached in 16 ticks.
		height = this.transform.localScale.y * (head.transform.GetComponent<BoxCollider2D> ().size.y + body.transform.GetComponent<BoxCollider2D> ().size.y);
		winningNodeOffset = new Vector3 (0f, height * 1.5f + 4, 0f);
		standBy = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void FixedUpdate()
	{
		activeRecognition ();
		
		if(faceHero == true)
		{	//1초 동안 바라 보아야 연출함
			if(faceHeroTime < 0f)
				faceHeroTime = Time.time;
			else
			{
				if(Time.time - faceHeroTime >= 1f)
				{
					changeSprite(1);
					faceHero = false;
				}
			}
		}
	}

	void activeRecognition()
	{
		if(active && !death){
			// Moves by a fixed step per physics tick, not scaled by time.
			this.transform.position += new Vector3(0,speed,0);

			if(this.transform.position.y - startPoint >= height)
			{
				if(!gameManager.lose){
					setDeath(true);
				}
				setActive(false);
			}
		}
	}
	
	public void setDeath(bool death)
	{
		this.death = death;
		if(death)
		{
			//play anim
			changeSprite (0);
			playMonsterSE (0);
			soundFlag = false;
		}
	}

	void changeSprite(int state){
		switch(state){
		case 0: head.transform.GetComponent<SpriteRenderer>().sprite = deadSprite; break;
		case 1: head.transform.GetComponent<SpriteRenderer>().sprite = winningSprite; break;
		}
	}

	public override void releaseKinematic(){
		standBy = true;
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "fieldObject" || other.tag == "Item" || other.tag == "monster"){
			// Matching on "elevator" is case-sensitive. Nothing triggers until releaseKinematic
			// has set standBy.
			if(other.name.IndexOf("elevator") < 0 && standBy){
				if(!active)
					setActive(true);
				if(Camera.main.GetComponent<CameraMove>().focusFlag && !death && Time.time > nextCollision){
					if(soundFlag){
						playMonsterSE(1);
					}
					nextCollision = Time.time + 1f;
				}
			}
		}
	}
}
