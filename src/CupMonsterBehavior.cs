/*
 * A cup monster that uses StickMonsterBehavior's recognition and winning steps and treats its
 * first 20 children as small balls. After death, each physics tick picks one ball to track and
 * keeps it in the game manager's activated list while the cup is active. Once the cup is inactive,
 * every ball is removed from that list.
 */
using UnityEngine;

public class CupMonsterBehavior : StickMonsterBehavior {

	Transform[] littleBalls;
	Transform activeLittleBall;
	
	void Awake(){
		activeTransform = this.transform;
	}
	
	// Use this for initialization
	void Start () {
		initializeMonster ();

		littleBalls = new Transform[20];

		// The object needs at least 20 children, or GetChild fails.
		for (int i = 0; i < 20; i++) {
			littleBalls[i] = this.transform.GetChild(i);
		}
		activeLittleBall=null;
		
		BoxCollider2D b = this.transform.GetComponents<BoxCollider2D> () [0];
		float aptBoxColliderHeight = b.size.y * this.transform.localScale.y/2;
		float aptBoxColliderWidth = b.size.x * this.transform.localScale.x/2;
		
		winningNodeOffset = new Vector3 (0f, aptBoxColliderHeight + 2.2f, 0f);
		saveAngle = aptBoxColliderWidth / aptBoxColliderHeight;

	}
	
	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate(){
		deathRecognition ();
		activeRecognition ();
		if(faceHero == true)
			winning ();
		if(death)
			shiftActiveLittleBall ();
	}

	public override void releaseKinematic(){
		this.transform.GetComponent<Rigidbody2D> ().isKinematic = false;
		foreach(Transform lb in littleBalls){
			lb.GetComponent<Rigidbody2D> ().isKinematic = false;
		}
	}

	void shiftActiveLittleBall(){
		// The pick only moves rightward. It ends on the rightmost ball that lies right of the
		// previous pick and moves faster than 0.5, so a ball that has stopped can stay picked.
		foreach(Transform lb in littleBalls){
			if(activeLittleBall==null){
				activeLittleBall = lb;
			}else{
				if(lb.position.x > activeLittleBall.position.x){
					if(lb.GetComponent<Rigidbody2D>().velocity.magnitude > 0.5f){
						activeLittleBall = lb;
					}
				}
			}
		}
		if(activeLittleBall!=null){
			if(active && !gameManager.activated.Contains(activeLittleBall))
				gameManager.activated.Insert(0, activeLittleBall);
			if(!active)//gameObject is deactivated
				foreach(Transform lb in littleBalls) gameManager.activated.Remove(lb);
		}
	}
}
