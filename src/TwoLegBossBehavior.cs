/*
 * Two-legged boss built from three child bodies. Child 0 is the body, which takes the sprite
 * changes and the activated-list entry; children 1 and 2 are the legs. The toppling angle and the
 * stop test use only the right leg. On death it also silences the GeneralMonsterSE on all three
 * parts.
 */
using UnityEngine;

public class TwoLegBossBehavior : MonsterBehavior
{
    //胴体、右足、左足
    private Transform rightLeg;
    private Transform leftLeg;
    private Transform body;

    private float saveAngle;

    void Awake()
    {
        // The child order in the hierarchy must be body, right leg, left leg.
        this.body = this.transform.GetChild(0);
        this.rightLeg = this.transform.GetChild(1);
        this.leftLeg = this.transform.GetChild(2);

        this.activeTransform = this.body;
    }

    // Use this for initialization
    void Start()
    {
        this.initializeMonster();

        float halfHeight = (this.rightLeg.transform.GetComponent<BoxCollider2D>().size.y * this.rightLeg.transform.localScale.y) / 2;
        float halfWidth = (this.rightLeg.transform.GetComponent<BoxCollider2D>().size.x * this.rightLeg.transform.localScale.x) / 2;
        this.winningNodeOffset = new Vector3(0, halfHeight + 2.2f, 0);

        // Example: a leg of size 1 by 4 at scale 1 gives 0.25, about 14 degrees of tilt, and a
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
        if (Mathf.Abs(Mathf.Tan(this.rightLeg.transform.eulerAngles.z * Mathf.Deg2Rad)) > this.saveAngle && this.death == false && gameManager.lose == false)
        {
            this.setDeath(true);
            this.SESwitch(false);
        }
    }

    //下手に動いてるか見る 足2歩
    private void activeRecognition()
    {
        if (this.death == true)
        {
            // Once dead, the boss is marked active again every step; the Contains check in
            // setActive keeps the body listed only once.
            this.setActive(true);
        }

        if (this.active == true && Mathf.Abs(this.rightLeg.transform.GetComponent<Rigidbody2D>().angularVelocity) <= 0.0001f)
        {
            if (Mathf.Abs(this.rightLeg.transform.GetComponent<Rigidbody2D>().velocity.x) <= 0.0001f)
            {
                if (Mathf.Abs(this.rightLeg.transform.GetComponent<Rigidbody2D>().velocity.y) <= 0.0001f)
                {
                    // Clears the flag directly instead of through setActive, so the body stays in
                    // gameManager.activated.
                    this.active = false;
                }
            }
        }
    }



    private void SESwitch(bool open)
    {
        this.body.GetComponent<GeneralMonsterSE>().SoundFlag = open;
        this.rightLeg.GetComponent<GeneralMonsterSE>().SoundFlag = open;
        this.leftLeg.GetComponent<GeneralMonsterSE>().SoundFlag = open;
    }

    // 好きなタイミングで足側の動的に固定された位置を動的にする
    public override void releaseKinematic()
    {
        // All three parts become dynamic in the same call.
        this.body.GetComponent<Rigidbody2D>().isKinematic = false;
        this.rightLeg.GetComponent<Rigidbody2D>().isKinematic = false;
        this.leftLeg.GetComponent<Rigidbody2D>().isKinematic = false;
    }
}
