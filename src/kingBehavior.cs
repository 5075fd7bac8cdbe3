/*
 * Drives the final boss. It is held kinematic, and a tagged body hitting it after the stage starts
 * makes it angry; 1.2 seconds later that body is knocked back. setDeath starts a timed fall: the
 * hero gets up after 3 seconds, then waits with death set after 5.
 */
using UnityEngine;

public class kingBehavior : MonsterBehavior
{

    bool angry = false;
    bool fall = false;
    Animator lastBossAnimator;
    float collisionTime;
    Transform collisionObject;
    float fallTime = 0f;
    bool heroStandUp = false;
    public GameObject stageManager;

    void Awake() {
		activeTransform = transform;
	}

    // Use this for initialization
    void Start()
    {
		initializeMonster();
        lastBossAnimator = GetComponent<Animator>();
        fall = false;
        angry = false;
        fallTime = 0f;

    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        // Reapplied every step so the boss stays fixed even if something else clears the flag.
        if (!GetComponent<Rigidbody2D>().isKinematic)
        {
            GetComponent<Rigidbody2D>().isKinematic = true;
        }

        if (angry && Time.time > collisionTime + 1.2f)
        {
            // Impulse toward negative x and positive y pushes the striker up and left. Only the
            // most recent colliding body is kept.
            collisionObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-30, 30), ForceMode2D.Impulse);
            angry = false;
        }

        if (fall)
        {
            if (Time.time - fallTime > 3 && heroStandUp == false)
            {
                GameObject.Find("Hero").GetComponent<HeroAnimationController>().shiftGetUp();
                heroStandUp = true;
            }
            // Because heroStandUp is set only after 3 seconds, death is reached only after both
            // stages, at 3 and then 5 seconds past the fall.
            if (heroStandUp && Time.time - fallTime > 5)
            {
                GameObject.Find("Hero").GetComponent<HeroAnimationController>().shiftWaiting();
                death = true;
            }
        }
    }

    public void setDeath(bool death)
    {
        fall = true;
        lastBossAnimator.SetInteger("kingState", 2);
        // Puts the boss at the front of gameManager.activated, the same list ballActive fills when
        // set moving.
        gameManager.activated.Insert(0, activeTransform);
        fallTime = Time.time;
    }

    void playAngrySound()
    {
        SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(30);
    }

    void playDeathSound()
    {
        SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(31);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.transform.tag == "fieldObject" || other.transform.tag == "monster" || other.transform.tag == "Item")
        {
			if (!gameManager.lose && stageManager.GetComponent<StageUIManager>().starting) {
				lastBossAnimator.SetInteger ("kingState", 1);
				active = true;
				angry = true;

				GetComponent<Rigidbody2D> ().isKinematic = true;
				collisionTime = Time.time;
				collisionObject = other.transform;

				// Uses and advances the shared stage sound counter once, since soundFlag is then
				// cleared.
				if (soundFlag) {
					SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE (StageManager.SoundCount);
					StageManager.SoundCount++;
					soundFlag = false;
				}
			}
        }
    }

}
