/*
 * Tilt-based defeat for a wheel-shaped monster. Each physics step marks it dead once its z
 * rotation lies between 175 and 185 degrees. It is marked active while it spins at 0.5 degrees per
 * second or more. When faceHero is set, it runs winning with rotation frozen. Tagged bodies
 * hitting it play its sound at most once every two seconds.
 */
using UnityEngine;

public class WheelgearMonsterBehavior : MonsterBehavior
{

    // Angle of death
    public float deathAngle = 180f;

	void Awake() {
		activeTransform = transform;
	}

    // Use this for initialization
    void Start()
    {
		initializeMonster();
        winningNodeOffset = new Vector3(0.2f, 6f, 0f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        deathRecognition();
        activeRecognition();

        if (faceHero)
        {
            winning();
            GetComponent<Rigidbody2D>().freezeRotation = true;
        }
    }

    public void deathRecognition()
    {

        // death
        if (transform.eulerAngles.z <= 185) {
			// Together with the outer check this accepts 175 to 185 degrees, so a wheel turned to
			// 180 dies. It does not fire while the stage is lost or once death is already set.
			if (transform.eulerAngles.z >= 175 && !death && !gameManager.lose) {
				setDeath(true);
			}
        }
    }

	public void activeRecognition() {
		if (!death && Mathf.Abs (GetComponent<Rigidbody2D> ().angularVelocity) >= 0.5f) {
			setActive (true);
		}
		if (death || Mathf.Abs (GetComponent<Rigidbody2D> ().angularVelocity) < 0.5f) {
			setActive (false);
		}
	}

	public override void releaseKinematic ()
	{
		transform.GetComponent<Rigidbody2D> ().isKinematic = false;
	}

	void OnCollisionEnter2D (Collision2D other)
	{
		if (!death && Time.time > nextCollision) {
			if (other.transform.tag == "fieldObject" || other.transform.tag == "monster" || other.transform.tag == "Item") {
				if (other.transform.GetComponent<Rigidbody2D> ().gravityScale != 0) {
					if (other.transform.GetComponent<Rigidbody2D> ().velocity.sqrMagnitude > 0.3f && soundFlag) {
						playMonsterSE (1);
					}
				}
				nextCollision = Time.time + 2f;
			}
		}
	}
}
