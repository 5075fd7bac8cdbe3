/*
 * Triangular monster domino. Each physics step it checks whether it has fallen over, updates its
 * moving state from its speed and runs the delayed winning face. It also dies on any contact with
 * the Field or a dead monster. While the camera is focused, it plays throttled collision sounds.
 */
using UnityEngine;

public class TriangleMonsterBehavior : MonsterBehavior
{
    private float saveAngle;

    void Awake()
    {
        this.activeTransform = this.transform;
    }

    // Use this for initialization
    void Start()
    {
        this.initializeMonster();

        // With saveAngle 90, the tilt test |tan z| > 90 holds only within about 0.64 degrees of
        // lying on its side, at 90 or 270 degrees.
        this.saveAngle = 90f;
        this.winningNodeOffset = new Vector3(0, 4.2f, 0);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
        this.deathRecognition();
        this.activeRecognition();

        if (this.faceHero)
        {
            winning();
        }
    }

    private void activeRecognition()
    {
        if (this.active == false)
        {
            // Uses a 0.03 speed threshold in both directions, far lower than the square monster's
            // 1, so even slight movement keeps it in gameManager.activated.
            if (Mathf.Abs(this.transform.GetComponent<Rigidbody2D>().velocity.magnitude) >= 0.03f)
            {
                this.setActive(true);
            }
        }
        if (this.active == true)
        {
            if (Mathf.Abs(this.transform.GetComponent<Rigidbody2D>().velocity.magnitude) < 0.03f)
            {
                this.setActive(false);
            }
        }
    }

    private void deathRecognition()
    {
        if (Mathf.Abs(Mathf.Tan(this.transform.eulerAngles.z * Mathf.Deg2Rad)) > this.saveAngle && this.death == false && gameManager.lose == false)
        {
            this.setDeath(true);
        }
    }

    // 時限排除性ドミノの枠組みだけ作っておきます
    public override void releaseKinematic()
    {
        this.transform.GetComponent<Rigidbody2D>().isKinematic = false;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (Camera.main.GetComponent<CameraMove>().focusFlag && Time.time > this.nextCollision)
        {
            if (this.death == false)
            {
                if (other.transform.tag == "fieldObject" || other.transform.tag == "monster" || other.transform.tag == "Item")
                {
                    if (other.transform.GetComponent<Rigidbody2D>().gravityScale != 0)
                    {
                        if (other.transform.GetComponent<Rigidbody2D>().velocity.sqrMagnitude > 0.3f && this.soundFlag == true)
                        {
                            this.playMonsterSE(1);
                        }
                    }
                }
            }

            // The cooldown restarts whenever the camera is focused and the cooldown has expired,
            // even for a dead monster or an untagged contact.
            this.nextCollision = (Time.time + 1.0f);
        }
    }

    void OnCollisionStay2D(Collision2D other)
    {
        // Unlike the collision sound, this check runs on every physics step with no cooldown.
        if (this.death == false && gameManager.lose == false)
        {
            if (other.transform.tag == "Field")
            {
                this.setDeath(true);
            }
            else if (other.transform.tag == "monster" && gameManager.getMonsterBehavior(other.transform).death)
            {
                this.setDeath(true);
            }
        }
    }
}
