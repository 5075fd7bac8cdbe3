/*
 * Plays a collision sound from the antenna base, but only while the camera is focused. The hit
 * must come from a tagged, gravity-affected body moving faster than a squared speed of 0.001.
 */
using UnityEngine;

public class antennaBaseSE : MonoBehaviour
{
	float nextCollision;
	bool SoundFlag=true;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (Camera.main.GetComponent<CameraMove>().focusFlag == true)
        {
			if (other.transform.tag == "fieldObject" ||other.transform.tag == "monster" || other.transform.tag == "Item")
			{
				if (Time.time > nextCollision) {
					if (other.transform.GetComponent<Rigidbody2D> ().gravityScale != 0) {
				if (other.transform.GetComponent<Rigidbody2D> ().velocity.sqrMagnitude > 0.001f && SoundFlag) {
					// The shared stage counter serves as the effect index and is then advanced, so
					// successive hits in a stage play successive effects. SoundFlag limits this
					// object to one play.
					SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE (StageManager.SoundCount);
                            StageManager.SoundCount++;
                            SoundFlag = false;
                        }
                    }

					nextCollision = Time.time + 1;
				}
			}
        }
    }
}
