/*
 * Rectangular monster domino. Each physics step it checks whether it has tipped past the angle at
 * which its box topples, updates its moving state from its speed, and runs the delayed winning
 * face. It also dies when it overlaps the Field or a dead monster. Deaths from overlap and
 * collision sounds are both checked through its trigger, at most once per second.
 */
using UnityEngine;

public class SquareMonsterBehavior : MonsterBehavior
{
    //矩形ドミノを倒れにくくする
    private float saveAngle;

    void Awake()
    {
        this.activeTransform = this.transform;
    }

    // Use this for initialization
    void Start()
    {
        this.initializeMonster();

        // The setting point is read once here and does not follow the monster if it moves.
        this.ItemSettingPoint = this.transform.FindChild("ItemSettingPoint").position;

        BoxCollider2D tall = this.transform.GetComponents<BoxCollider2D>()[0];
        float halfHeight = (tall.size.y * this.transform.localScale.y) / 2;
        float halfWidth = (tall.size.x * this.transform.localScale.x) / 2;
        this.winningNodeOffset = new Vector3(0, halfHeight + 2.2f, 0);

        // saveAngle is the width-to-height ratio, the tangent of the tilt at which the box's
        // corner passes under its centre. Example: size 1 by 4 at scale 1 gives halfWidth 0.5,
        // halfHeight 2 and saveAngle 0.25. That means death at about 14 degrees of tilt, with a
        // crown offset of 4.2.
        this.saveAngle = halfWidth / halfHeight;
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

    //死亡判定の処理
    private void deathRecognition()
    {
        // eulerAngles.z lies between 0 and 360, and the absolute tangent treats tilts in either
        // direction alike; for example, 350 degrees reads as 10.
        if (Mathf.Abs(Mathf.Tan(this.transform.eulerAngles.z * Mathf.Deg2Rad)) > this.saveAngle && this.death == false && gameManager.lose == false)
        {
            this.setDeath(true);
        }
    }

    //動いているか調べ、すべてのドミノが停止していればゲームを終了する
    private void activeRecognition()
    {
        if (this.active == false)
        {
            // The monster starts moving at speed 1 or more and stops below 1, so the two branches
            // cannot both fire in one step.
            if (Mathf.Abs(this.transform.GetComponent<Rigidbody2D>().velocity.magnitude) >= 1.0)
            {
                this.setActive(true);
            }
        }

        if (this.active == true)
        {
            if (Mathf.Abs(this.transform.GetComponent<Rigidbody2D>().velocity.magnitude) < 1.0f)
            {
                this.setActive(false);
            }
        }
    }

    public override void releaseKinematic()
    {
        this.transform.GetComponent<Rigidbody2D>().isKinematic = false;
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // The cooldown gates both the death and the sound checks, and it restarts on any overlap.
        // An overlap with the Field can therefore take up to a second to count as death.
        if (Time.time > this.nextCollision)
        {
            if (this.death == false && gameManager.lose == false)
            {
                if (other.tag == "Field")
                {
                    this.setDeath(true);
                }
                else if (other.tag == "monster" && gameManager.getMonsterBehavior(other.transform).death)
                {
                    this.setDeath(true);
                }
            }
            if (Camera.main.GetComponent<CameraMove>().focusFlag && this.death == false)
            {
                if (other.tag == "fieldObject" || other.tag == "monster" || other.tag == "Item")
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


            this.nextCollision = (Time.time + 1.0f);
        }
    }

}
