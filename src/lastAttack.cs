/*
 * Fires a projectile at the boss head on spawn. If it strikes the head while the boss is alive, it
 * starts the boss fall and tumbles away under gravity.
 */
using UnityEngine;

public class lastAttack : MonoBehaviour
{

    public Transform targetKingHead;
    Vector3 velocity;
    // Use this for initialization
    void Start()
    {
        //Auto find target
        targetKingHead = GameObject.Find("lastBoss").transform.FindChild("KingHead");

        //Auto set direction
        velocity = new Vector3(targetKingHead.position.x - transform.position.x,
            targetKingHead.position.y - transform.position.y, 0);
        // Atan2(x, y) gives the clockwise angle from up, and negating it turns transform.up toward
        // the head. For example, a head straight right gives (1, 0), 90 degrees, a z of -90, and
        // up pointing along +x.
        transform.eulerAngles = new Vector3(0, 0, -Mathf.Atan2(velocity.x, velocity.y) * Mathf.Rad2Deg);

        //fire
        GetComponent<Rigidbody2D>().AddForce(transform.up * 25, ForceMode2D.Impulse);

    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "KingHead" && targetKingHead.parent.GetComponent<kingBehavior>().death == false)
        {
            targetKingHead.parent.GetComponent<kingBehavior>().setDeath(true);

            //Change gravity
            GetComponent<Rigidbody2D>().gravityScale = 2;

            //ChangeCollider
            GetComponent<BoxCollider2D>().isTrigger = false;

            //change physical settings
            GetComponent<Rigidbody2D>().freezeRotation = false;
            // Knockback goes opposite the heading and downward, with spin from the torque. Once
            // the trigger is off, later contacts collide instead of re-entering the trigger.
            GetComponent<Rigidbody2D>().AddForce(-transform.right * 25, ForceMode2D.Impulse);
            GetComponent<Rigidbody2D>().AddForce(-transform.up * 10, ForceMode2D.Impulse);
            GetComponent<Rigidbody2D>().AddTorque(300);

            SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(37);
        }
    }
}
