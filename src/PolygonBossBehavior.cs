/*
 * Boss monster that dies as soon as a fieldObject or monster enters its trigger, unless the game
 * is already lost. On death it is flung by a fixed impulse. While alive and while the camera is
 * focused, it plays throttled collision sounds. Once dead, FixedUpdate puts its transform back
 * into gameManager.activated whenever it is missing.
 */
using UnityEngine;

public class PolygonBossBehavior : MonsterBehavior
{

    // クラス専用の勝利時のAddForce
    private bool addForce = true;


    // Use this for initialization
    void Awake()
    {

        this.activeTransform = this.transform;
    }

    void Start()
    {
        this.initializeMonster();

        //モンスター本体と王冠を出力する位置との誤差
        this.winningNodeOffset = new Vector3(0, 6, 0);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
        if (this.death)
        {
            if (!gameManager.activated.Contains(activeTransform))
            {
                gameManager.activated.Insert(0, activeTransform);
            }
        }
    }

    /// <summary>
    /// This private method hides the base setDeath instead of overriding it. initializeMonster's
    /// setDeath(false) therefore runs the base version, while the trigger handler here reaches this
    /// one. On death the body is made dynamic and pushed by an impulse of (800, 450).
    /// </summary>
    private void setDeath(bool death)
    {
        this.death = death;
        if (death)
        {
            this.changeSprite(0);
            this.playMonsterSE(0);
            this.transform.GetComponent<Rigidbody2D>().isKinematic = false;
            this.transform.GetComponent<Rigidbody2D>().AddForce(new Vector3(800, 450, 0), ForceMode2D.Impulse);
            this.addForce = false;

            this.soundFlag = false;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if ((other.tag == "fieldObject" || other.tag == "monster") && this.death == false && gameManager.lose == false)
        {
            this.transform.GetComponent<Rigidbody2D>().isKinematic = false;
            this.setDeath(true);
        }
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
                        // A squared speed over 0.3 is a speed above about 0.55. The one-second
                        // cooldown restarts after any tagged hit, whether or not a sound plays.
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
