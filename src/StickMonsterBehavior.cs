/*
 * Tall monster domino. Each physics step it dies once tilted past its toppling angle, updates
 * whether it is moving and runs the delayed winning face. While it is alive and the camera is
 * focused, collisions with moving objects play throttled sounds. Start computes the toppling
 * ratio, the crown offset and, when permitted, the item setting point.
 */
using UnityEngine;

public class StickMonsterBehavior : MonsterBehavior
{
    //棒モンスターを倒れにくくする
    protected float saveAngle;

    void Awake()
    {
        this.activeTransform = this.transform;
    }

    // Use this for initialization
    void Start()
    {
        this.initializeMonster();

        BoxCollider2D tall = this.transform.GetComponents<BoxCollider2D>()[0];
        float halfHeight = (tall.size.y * this.transform.localScale.y) / 2;
        float halfWidth = (tall.size.x * this.transform.localScale.x) / 2;
        this.winningNodeOffset = new Vector3(0, halfHeight + 2.2f, 0);

        // saveAngle is the scaled half width over half height of the first BoxCollider2D, the
        // tangent of the toppling tilt. Example: size 1 by 6 at scale 1 gives 0.5 / 3 ≈ 0.167,
        // about 9.5 degrees, and a crown offset of 5.2.
        this.saveAngle = halfWidth / halfHeight;

        // 棒モンスターのみ需要のある処理
        // ItemSettingPosission（不動）がfalseのモンスターはTransform.Positionにゼロを入力して返す
        if (this.ItemSettingPermission)
        {
            this.ItemSettingPoint = this.transform.FindChild("ItemSettingPoint").position;
        }
        else
        {
            // Vector3.zero marks a monster without a setting point. Either value is read once here
            // and does not follow the monster.
            this.ItemSettingPoint = Vector3.zero;
        }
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
    public void deathRecognition()
    {
        if (Mathf.Abs(Mathf.Tan(this.transform.eulerAngles.z * Mathf.Deg2Rad)) > this.saveAngle && this.death == false && gameManager.lose == false)
        {
            this.setDeath(true);
        }
    }

    //動いているか調べ、すべてのドミノが停止していればゲームを終了する
    public void activeRecognition()
    {
        // A living monster never becomes active here; only after death does a speed over 1 mark it
        // as moving. It stops once angular velocity and both velocity components are at most 1, a
        // looser test than the 0.0001 that items use.
        if (this.death == true)
        {
            if (this.transform.GetComponent<Rigidbody2D>().velocity.magnitude > 1.0f)
            {
                this.setActive(true);
            }
        }

        if (this.active == true && Mathf.Abs(this.transform.GetComponent<Rigidbody2D>().angularVelocity) <= 1.0f)
        {
            if (Mathf.Abs(this.transform.GetComponent<Rigidbody2D>().velocity.x) <= 1.0f)
            {
                if (Mathf.Abs(this.transform.GetComponent<Rigidbody2D>().velocity.y) <= 1.0f)
                {
                    this.setActive(false);
                }
            }
        }
    }

    // 時限排除性ドミノの枠組みだけ作っておきます
    public override void releaseKinematic()
    {
        this.transform.GetComponent<Rigidbody2D>().isKinematic = false;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (Camera.main.GetComponent<CameraMove>().focusFlag && this.death == false)
        {
            if (Time.time > this.nextCollision)
            {
                if (other.transform.tag == "fieldObject" || other.transform.tag == "monster" || other.transform.tag == "Item")
                {
                    if (other.transform.GetComponent<Rigidbody2D>().gravityScale != 0)
                    {
                        // A squared speed over 0.3 is a speed above about 0.55. The cooldown
                        // restarts on any tagged contact that arrives past it, whether or not a
                        // sound plays.
                        if (other.transform.GetComponent<Rigidbody2D>().velocity.sqrMagnitude > 0.3f && this.soundFlag == true)
                        {
                            this.playMonsterSE(1);
                        }
                    }

                    this.nextCollision = (Time.time + 1.0f);
                }
            }
        }
    }
}
