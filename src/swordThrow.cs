using UnityEngine;

public class swordThrow : MonoBehaviour {
	
	public float death;
	public float throwForce = 0.5f;
	public bool active;
	public float filingAngle = -60.0f;
	public float orbitalAngle = 3.0f;

	// Use this for initialization
	void Start () {
		active = true;
		
		transform.eulerAngles = new Vector3 (0, 0, filingAngle);
		
		// The impulse is along local up after the tilt is set, so filingAngle chooses the throw
		// direction.
		this.GetComponent <Rigidbody2D>().AddForce (transform.up * throwForce, ForceMode2D.Impulse);
	}
	
	// Update is called once per frame
	void Update () {

		// When active and not yet listed, the sword goes to the front of gameManager.activated;
		// once it has stuck, it is removed.
		if (active == true && !(gameManager.activated.Contains (transform))) {
			gameManager.activated.Insert (0, transform);
		} else if (active == false) {
			gameManager.activated.Remove(transform);
		}
	}

	void FixedUpdate () {
		//時計回りに回転
		if (active == true) {
			transform.Rotate (new Vector3 (0, 0, -1.0f) * orbitalAngle);
		}
	}

	void OnCollisionEnter2D (Collision2D other) {
		if (other.transform.tag == "fieldObject" || other.transform.tag == "monster" || other.transform.tag == "Item") {//何かに衝突したら
			if (active == true) {
				// The sword sticks only on its first hit: the body is removed and the sword is
				// parented to what it struck. active then blocks any repeat.
				this.GetComponent <Rigidbody2D>().isKinematic = true;
				this.GetComponent <Rigidbody2D>().mass = 0;
				this.GetComponent <Rigidbody2D>().gravityScale = 0;
				Destroy (this.GetComponent <Rigidbody2D>());
				transform.parent = other.transform;
				active = false;

				// Sticking resumes the object named "Hero", plays sound 37, and sets focusFlag on
				// the CameraMove.
				GameObject.Find ("Hero").GetComponent <HeroAction>().move = true;

				SampleSoundManager.Instance.PlaySE (37);

				Camera.main.GetComponent <CameraMove>().focusFlag = true;
			}
		}
	}
}
