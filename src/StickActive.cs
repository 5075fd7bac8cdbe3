/*
 * Upright stick item that can be dragged onto a domino and then acts as one. Start sizes it from
 * its first BoxCollider2D. Each FixedUpdate tracks in gameManager.activated whether it is toppling
 * or at rest, and keeps it inside the stage bounds while the camera is not focused. It also slides
 * the item toward a target set by fixPositionOnDomino, runs the reset spin-out and refreshes its
 * setting point. Before gameManager.isCoCoStarted, its stay handlers push it out of objects and
 * ground it overlaps; while focused, a collision plays one sound.
 */
using UnityEngine;

public class StickActive : ItemBehavior
{
    // 直立させる棒型アイテム(Squareドミノ用)
    // 正方形モンスターの動的角度を取るのに使った処理のクレイアクターバージョン

    private float saveAngle;

    private float halfHeight;

    //置いている状況から別の場所へ移した時のみ別の場所へ移動する
    private bool isFixedAfterReleased;

    // Use this for initialization
    void Start()
    {
        this.initializeItem();

        // The object needs at least two BoxCollider2D components: the first is the main body and
        // the second the inner one.
        this.mainCollider = this.transform.GetComponents<BoxCollider2D>()[0];
        this.innerCollider = this.transform.GetComponents<BoxCollider2D>()[1];

        this.halfHeight = ((BoxCollider2D)this.mainCollider).size.y * this.transform.localScale.y / 2;
        float halfWidth = ((BoxCollider2D)this.mainCollider).size.x * this.transform.localScale.x / 2;

        // saveAngle is the tangent of the tilt at which the box topples. For example, size 0.5 by
        // 6 at scale 1 gives 0.25 / 3 ≈ 0.083, about 4.8 degrees.
        this.saveAngle = halfWidth / this.halfHeight;

        this.ItemSettingPermission = true;
        this.ItemSettingPoint = this.transform.FindChild("ItemSettingPoint").position;
    }

    // Update is called once per frame
    void Update()
    {
        // Picking the item up again allows the next fixPositionOnDomino call to start a new slide.
        if (isCatched)
        {
            isFixedAfterReleased = false;
        }
    }

    private void FixedUpdate()
    {
        // 動的角度を求めて動的角度範囲に入っていたらモンスターを作動
        this.activeRecognition();

        if (this.clamp != null && Camera.main.GetComponent<CameraMove>().focusFlag == false)
        {
            this.clampLimit();
        }

        // 成されたドミノの近くの申し子にフラッグを渡して移動する際、このfixがTrueになる        
        if (fix == true)
        {
            // While sliding, the first BoxCollider2D is off so the item passes through things. On
            // arriving within 0.05 it is re-enabled and the Niya overlay hidden. Each step moves
            // speed times the physics step; for example, speed 10 at 0.02 s moves 0.2 units.
            this.transform.FindChild("Niya").gameObject.SetActive(true);
            if (this.closeAt(this.settingPoint))
            {
                this.fix = false;
                this.transform.GetComponent<BoxCollider2D>().enabled = true;
                this.transform.FindChild("Niya").gameObject.SetActive(false);
            }
            else
            {
                this.transform.position = Vector3.MoveTowards(this.transform.position, this.settingPoint, Time.deltaTime * this.speed);
            }
        }

        if (this.destroyItem)
        {
            this.destroyThis();
        }

        // Refreshed every step so callers of getItemSettingPoint see the child's current world
        // position.
        this.ItemSettingPoint = this.transform.FindChild("ItemSettingPoint").position;
    }


    // クレイアクターステージは地面のColliderが異なるので対策    
    protected override void clampLimit()
    {
        Vector3 v = this.transform.position;

        // Half extents come from the world-space collider bounds, so the whole box, not just its
        // centre, stays within the StageClamp MeshCollider bounds. Example: clamp bounds on x from
        // -50 to 50 with a half width of 1 keep x between -49 and 49.
        BoxCollider2D size = this.transform.GetComponents<BoxCollider2D>()[0];

        Vector3 max = clamp.GetComponent<MeshCollider>().bounds.max;
        Vector3 min = clamp.GetComponent<MeshCollider>().bounds.min;

        float halfWidth = (size.bounds.max.x - size.bounds.min.x) / 2;
        float halfHeight = (size.bounds.max.y - size.bounds.min.y) / 2;

        v.x = Mathf.Clamp(v.x, min.x + halfWidth, max.x - halfWidth);
        v.y = Mathf.Clamp(v.y, min.y + halfHeight, max.y - halfHeight);

        this.transform.position = v;
    }

    public void activeRecognition()
    {
        // Tilting past saveAngle marks the item as moving. Once it is active, angular and linear
        // velocity at or below 0.0001 mark it as stopped. Both checks run in the same step, so a
        // tilted item already at rest is added and then removed.
        if (Mathf.Abs(Mathf.Tan(this.transform.eulerAngles.z * Mathf.Deg2Rad)) > this.saveAngle && gameManager.lose == false)
        {
            this.setActive(true);
        }

        if (this.active == true && Mathf.Abs(this.transform.GetComponent<Rigidbody2D>().angularVelocity) <= 0.0001f)
        {
            if (Mathf.Abs(this.transform.GetComponent<Rigidbody2D>().velocity.x) <= 0.0001f)
            {
                if (Mathf.Abs(this.transform.GetComponent<Rigidbody2D>().velocity.y) <= 0.0001f)
                {
                    this.setActive(false);
                }
            }
        }
    }


    /// <summary>
    /// Private counterpart of the monster bookkeeping: the item's own transform is kept at most
    /// once, newest first, in gameManager.activated.
    /// </summary>
    private void setActive(bool active)
    {
        this.active = active;

        if (active && !gameManager.activated.Contains(this.transform))
        {
            gameManager.activated.Insert(0, this.transform);
        }
        if (!active)
        {
            gameManager.activated.Remove(this.transform);
        }
    }


    // 完成したドミノの配置場所を送りFalseならflagをたてて置く
    public override void fixPositionOnDomino(Vector3 settingPoint)
    {
        // The target is raised by half the height so the bottom of the upright stick rests on the
        // given point. The slide starts only if the item is not already there, and at most once
        // per release, because isFixedAfterReleased is cleared only while isCatched.
        this.settingPoint = settingPoint + new Vector3(0, this.halfHeight, 0);


        if (this.closeAt(this.settingPoint) == false)
        {
            if (!this.isFixedAfterReleased)
            {
                this.transform.GetComponent<BoxCollider2D>().enabled = false;
                this.fix = true;
                this.isFixedAfterReleased = true;
            }
        }
    }

    // 保存されたVector3で十分近ければtrueを返す
    public override bool closeAt(Vector3 settingPosition)
    {
        // The tolerance is 0.05 world units, the same one that ends the slide in FixedUpdate.
        return (this.transform.position - settingPosition).magnitude <= 0.05f;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (Camera.main.GetComponent<CameraMove>().focusFlag == true)
        {
            if (other.transform.tag == "fieldObject" || other.transform.tag == "monster" || other.transform.tag == "Item")
            {
                if (Time.time > this.nextCollision)
                {
                    // The half-second cooldown restarts on any tagged contact while focused,
                    // before the other body's motion is checked.
                    this.nextCollision = (Time.time + 0.5f);

                    if (!other.transform.GetComponent<Rigidbody2D>().isKinematic)
                    {
                        if (other.transform.GetComponent<Rigidbody2D>().velocity.sqrMagnitude > 0.001f && this.SoundFlag == true)
                        {
                            SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(StageManager.SoundCount);
                            if (StageManager.SoundCount < 15)
                            {
                                StageManager.SoundCount++;
                            }
                            // SoundFlag goes false after one sound, so each item plays a single
                            // collision sound until initializeItem or OnLevelWasLoaded sets it
                            // again. SoundCount shares its cap of 15 with the monsters.
                            SoundFlag = false;
                        }
                    }
                }
            }
        }
    }

    public float getHalfHeight()
    {
        return this.halfHeight;
    }

    // 既存の位置に干渉させない処理 
    // Spriteで高さを調整したStickActiveが地面へ沈んでしまうのを押し出す
    void OnTriggerStay2D(Collider2D other)
    {
        if (!gameManager.isCoCoStarted) 
        {
            if (other.transform.tag == "monster" || other.transform.tag == "fieldObject" || other.transform.tag == "Stopper")
            {
                // Runs on every physics step while overlapping, before gameManager.isCoCoStarted.
                // The item moves 0.2 up and 0.2 away from the other object's centre. Example: at x
                // 3 against an object at x 5 it moves to x 2.8.
                if (this.transform.position.x < other.transform.position.x)
                {
                    this.transform.position = new Vector3(this.transform.position.x - 0.2f, this.transform.position.y + 0.2f, this.transform.position.z);
                }
                else
                {
                    this.transform.position = new Vector3(this.transform.position.x + 0.2f, this.transform.position.y + 0.2f, this.transform.position.z);
                }
            }

            if (other.transform.tag == "Field")
            {
                this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.2f, this.transform.position.z);
            }
        }
    }

    void OnCollisionStay2D(Collision2D other)
    {     
        if (!gameManager.isCoCoStarted)
        {
            // Ground contact lifts the item 0.2 per step for as long as it keeps touching.
            if (other.transform.tag == "Field")
            {
                this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.2f, this.transform.position.z);
            }
        }
    }
}
