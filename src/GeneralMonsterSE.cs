/*
 * Plays a collision sound when a moving object tagged fieldObject, monster or Item hits this body,
 * and the other body's gravityScale is not zero. It plays at most once per second per component.
 * The sound index comes from the shared StageManager.SoundCount, which each play advances.
 * SoundFlag starts on in Start, and TwoLegBossBehavior turns it off for its parts when the boss
 * dies.
 */
using UnityEngine;

public class GeneralMonsterSE : MonoBehaviour {

    private float nextCollision;
    public bool SoundFlag;
   

	// Use this for initialization
	void Start () {

        this.SoundFlag = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.transform.tag == "fieldObject" || other.transform.tag == "monster" || other.transform.tag == "Item")
        {
            if (Time.time > this.nextCollision)
            {                
                if (other.transform.GetComponent<Rigidbody2D>().gravityScale != 0)
                {
                    if (other.transform.GetComponent<Rigidbody2D>().velocity.sqrMagnitude > 0.001f && this.SoundFlag == true)
                    {
                        SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(StageManager.SoundCount);
                        StageManager.SoundCount++;
                    }
                }

                // The one-second cooldown restarts after any tagged hit that arrives past the
                // cooldown, even when no sound played.
                this.nextCollision = (Time.time + 1.0f);
            }
        }
    }
}
