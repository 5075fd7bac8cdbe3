/*
 * Controls the ball item. It counts as active, and sits at the front of gameManager.activated,
 * while rolling rightward at one unit per second or faster. When placed on a domino it slides to a
 * point one radius above, with its circle collider off until it arrives. Before the run starts it
 * is nudged out of monsters and the field. While the camera is not focused it stays clamped inside
 * the clamp mesh bounds.
 */
using UnityEngine;

public class ballActive : ItemBehavior
{

    private float radius;
    private bool death;

    private bool isFixedAfterReleased = false;

    float minActiveSpeed = 1f;


    // Use this for initialization
    void Start()
    {
		initializeItem ();
        ItemSettingPermission = false;

        // Expects at least two CircleCollider2D components; the first is the one whose radius
        // drives clamping and placement.
        mainCollider = transform.GetComponents<CircleCollider2D>()[0];
        innerCollider = transform.GetComponents<CircleCollider2D>()[1];

        // World-space radius, e.g. a collider radius of 0.5 with a y scale of 2 gives 1.
        radius = ((CircleCollider2D)mainCollider).radius * transform.localScale.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (isCatched)
        {
            // Catching the ball again re-enables snapping in fixPositionOnDomino.
            isFixedAfterReleased = false;
        }
    }

    void FixedUpdate()
    {

        activeRecognition();

        if (clamp != null && !Camera.main.GetComponent<CameraMove>().focusFlag)
        {
            clampLimit();
        }

        if (fix)
        {
            transform.FindChild("Niya").gameObject.SetActive(true);

			// On arrival within 0.05 units, the collider that was disabled during snapping comes
			// back and the Niya child is hidden.
			if (closeAt (settingPoint)) {
				
                fix = false;
                GetComponent<CircleCollider2D>().enabled = true;
                transform.FindChild("Niya").gameObject.SetActive(false);
            }
            else
            {
                // Make transform move toward target
				transform.position = Vector3.MoveTowards(transform.position, settingPoint, Time.deltaTime * speed);
            }
        }

        if (destroyItem)
        {
            destroyThis();
        }

    }



    void activeRecognition()
    {
        // Only rightward motion counts: an x velocity of -3 leaves the ball inactive and removes
        // it from the list.
        if (GetComponent<Rigidbody2D>().velocity.x >= minActiveSpeed)
        {
            active = true;
            if (!gameManager.activated.Contains(transform))
            {
                gameManager.activated.Insert(0, transform);
            }
        }
        else
        {
            active = false;
            if (gameManager.activated.Contains(transform))
            {
                gameManager.activated.Remove(transform);
            }
        }
    }

    void deathRecognition()
    {
        if (GetComponent<Rigidbody2D>().velocity.x <= -minActiveSpeed)
        {
            death = true;
        }
    }

    /// <summary>
    /// Clamp the ball into scope.
    /// </summary>
    override protected void clampLimit()
    {
        Vector3 temp = transform.position;

        // Use the max, min to limit the scope.
        Vector3 max = clamp.GetComponent<MeshCollider>().bounds.max;
        Vector3 min = clamp.GetComponent<MeshCollider>().bounds.min;
        // Shrinking the bounds by the radius keeps the whole circle inside, e.g. bounds 0 to 10
        // with radius 0.5 clamp x to 0.5–9.5.
        temp.x = Mathf.Clamp(temp.x, min.x + radius, max.x - radius);
        temp.y = Mathf.Clamp(temp.y, min.y + radius, max.y - radius);

        transform.position = temp;
    }

    public float getRadius()
    {
        return radius;
    }
	public override void fixPositionOnDomino(Vector3 settingPoint){
		// The target is lifted by the radius so the ball rests on the given point instead of being
		// centered on it.
		this.settingPoint = settingPoint + new Vector3 (0, radius, 0);

		// Snapping starts once per release: isFixedAfterReleased stays set until the ball is
		// caught again, so later calls are ignored.
		if (!closeAt (this.settingPoint) && !isFixedAfterReleased) {
			GetComponent<CircleCollider2D> ().enabled = false;
			fix = true;
			isFixedAfterReleased = true;
		}
	}

	public override bool closeAt (Vector3 settingPosition)
	{
		return (transform.position - settingPosition).magnitude <= 0.05f;
	}

	void OnCollisionEnter2D (Collision2D other)
	{
		if (Camera.main.GetComponent<CameraMove>().focusFlag == true)
        {
			if (other.transform.tag == "fieldObject" ||other.transform.tag == "monster" || other.transform.tag == "Item")
			{
				if (Time.time > nextCollision) {
					// The half-second cooldown restarts on any qualifying tagged contact, whether
					// or not a sound plays.
					nextCollision = Time.time + 0.5f;
					if (!other.transform.GetComponent<Rigidbody2D> ().isKinematic) {
				if (other.transform.GetComponent<Rigidbody2D> ().velocity.sqrMagnitude > 0.001f && SoundFlag) {
					SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE (StageManager.SoundCount);
                            // Capping the increment keeps the shared effect index at 15 or below.
                            if (StageManager.SoundCount < 15)
                            {
                                StageManager.SoundCount++;
                            }
                            SoundFlag = false;
                        }
                    }
				}
            }
        }
	}

    void OnTriggerStay2D(Collider2D other)
    {
        // Before the run starts, each physics step of overlap moves the ball 0.2 up and 0.2 away
        // from a monster's x, or straight up out of the field, until contact ends.
        if (gameManager.isCoCoStarted == false)
        {
            if (other.transform.tag == "monster")
            {
                if (transform.position.x < other.transform.position.x)
                {
					transform.position = new Vector3 (transform.position.x - 0.2f, transform.position.y + 0.2f, transform.position.z);

                }
                else
                {
					transform.position = new Vector3 (transform.position.x + 0.2f, transform.position.y + 0.2f, transform.position.z);
                }

            }
            if (other.transform.tag == "Field")
            {
				transform.position = new Vector3 (transform.position.x, transform.position.y + 0.2f, transform.position.z);
            }
        }
    }

    void OnCollisionStay2D(Collision2D other)
    {
        if(gameManager.isCoCoStarted == false)
        {
            if (other.transform.tag == "Field")
            {
				transform.position = new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z);
            }
        }
    }
}
