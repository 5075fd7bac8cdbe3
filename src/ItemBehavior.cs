/*
 * Base component for draggable items; it holds shared state and helpers that subclasses call from
 * their own Start and FixedUpdate. initializeItem looks up the StageClamp and StageManager objects
 * and resets flags. shiftMovable switches between a free-floating drag mode and a kinematic placed
 * mode, and ItemDragDrop makes the item follow the pointer. ResetSettingItem starts a spin-out
 * that destroyThis finishes over repeated physics steps. The item expects Circle, Cross and Niya
 * child sprites, which it reaches by name.
 */
using UnityEngine;

public class ItemBehavior : MonoBehaviour
{
    public bool active;
    protected float nextCollision;
    protected bool SoundFlag;

    protected GameObject clamp;
    protected Vector3 settingPoint;

    protected Collider2D mainCollider;
    protected Collider2D innerCollider;
    public bool fix;

    public bool isCatched;

    public bool ItemSettingPermission;
    protected Vector3 ItemSettingPoint;

    public float speed;

    public GameObject stageManager;

    public bool destroyItem;
    public float destroyTime;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void FixedUpdate()
    {

    }

    /// <summary>
    /// ReturnToTitle時にアイテムに設定するパラメータ群
    /// </summary>
    protected void initializeItem()
    {
        this.active = false;
        this.SoundFlag = true;

        // clamp stays null if no StageClamp object exists; StickActive skips clamping in that
        // case.
        this.clamp = GameObject.Find("StageClamp");

        this.stageManager = GameObject.Find("StageManager");

        this.changeOrderInLayer(14);        
    }

    protected void OnLevelWasLoaded()
    {
        this.SoundFlag = true;
    }

    // アイテムが場外に飛んで行ったときにこっそり戻してあげる用
    protected virtual void clampLimit()
    {

    }

    /// <summary>
    /// Keeps the item and its Circle, Cross and Niya overlays on the same sorting order so they
    /// draw together. A missing child makes FindChild return null, and the call then throws.
    /// </summary>
    public void changeOrderInLayer(int order)
    {
        this.transform.GetComponent<SpriteRenderer>().sortingOrder = order;
        this.transform.FindChild("Circle").GetComponent<SpriteRenderer>().sortingOrder = order;
        this.transform.FindChild("Cross").GetComponent<SpriteRenderer>().sortingOrder = order;
        this.transform.FindChild("Niya").GetComponent<SpriteRenderer>().sortingOrder = order;
    }

    // アイテムが持つdistanceを受け取り、現在位置関係なく移動させる
    // 映すボタンが置かれているプレイヤーの座標に従って移動する
    public virtual void fixPositionOnDomino(Vector3 settingPoint)
    {

    }

    public virtual bool closeAt(Vector3 settingPosition)
    {
        return false;
    }

    //ユーザーからのタッチドラッグを移動に反映
    public void ItemDragDrop(Vector3 distance)
    {

        // distance is added to the pointer position so the item keeps its offset from the pointer
        // instead of centring on it.
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Renderer r = this.transform.GetComponent<Renderer>();

        if (Input.touchCount == 1)
        {
          
            if(Input.GetMouseButtonDown(0))SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(46);
            this.transform.position = new Vector3(point.x + distance.x, point.y + distance.y, this.transform.position.z);            
            // While dragging, the Circle and Cross markers sit 2 units left of and 4 units above
            // the sprite's top-left bound, at z -1. Otherwise the offset is (-1, +2). Example:
            // bounds min.x 10 and max.y 5 place them at (8, 9, -1) while dragging.
            this.transform.FindChild("Circle").position = new Vector3(r.bounds.min.x -2, r.bounds.max.y + 4, -1);
            this.transform.FindChild("Cross").position = new Vector3(r.bounds.min.x -2, r.bounds.max.y + 4, -1);
        }
        else
        {
            this.transform.FindChild("Circle").position = new Vector3(r.bounds.min.x - 1, r.bounds.max.y + 2, -1);
            this.transform.FindChild("Cross").position = new Vector3(r.bounds.min.x - 1, r.bounds.max.y + 2, -1);
        }
    }
    // プレイヤーにアイテムセットポイントを教える
    public Vector3 getItemSettingPoint()
    {
        return this.ItemSettingPoint;
    }

    //アイテムが移動可能か教える
    public void shiftMovable(bool movable)
    {
        Rigidbody2D r = this.transform.GetComponent<Rigidbody2D>();
        if (movable)
        {
             
            // Drag mode leaves the body dynamic so it can still be pushed, but locks rotation and
            // sets gravity to zero so it does not fall while held. The Niya overlay is shown and
            // the sorting order is reset to 14.
            r.isKinematic = false;
            r.freezeRotation = true;
            r.gravityScale = 0;
            this.transform.FindChild("Niya").gameObject.SetActive(true);

            this.changeOrderInLayer(14);
           
        }
        else
        {
            r.isKinematic = true;
            r.freezeRotation = false;
            // A non-zero gravityScale is also what the monster sound handlers check before
            // reacting to a hit from this item.
            r.gravityScale = 4;
        }
    }
    // ほかのColliderと接しているか確
    public bool isTouching(Collider2D other)
    {
        // mainCollider is assigned by a subclass (StickActive uses its first BoxCollider2D); until
        // then it is null and this call throws.
        return this.mainCollider.IsTouching(other);

    }
    //Colliderを送る
    public Collider2D getMainCollider()
    {
        return this.mainCollider;
    }
    public Collider2D getInnerCollider()
    {
        return this.innerCollider;
    }

    // リセットボタンが押されたときにアイテムを回転させながら縮小させる
    public void ResetSettingItem()
    {
        // Only marks the item and gives it a spin. The shrinking and destruction happen in
        // destroyThis, which a subclass must call on each FixedUpdate while destroyItem is true.
        this.destroyItem = true;
        this.destroyTime = Time.time;

        this.transform.GetComponent<Rigidbody2D>().freezeRotation = false;
        this.transform.GetComponent<Rigidbody2D>().AddTorque(-1, ForceMode2D.Impulse);
    }

    /*
     ResetSettingItemを受けて回転＋縮小を行なった後に行われる
     緑落書きと赤落書きを非表示   
     自らをコンポーネントを含め破壊  
     どこにセットされているかを示すフラッグを無効化   
 */
    protected void destroyThis()
    {
        this.transform.FindChild("Circle").gameObject.SetActive(false);
        this.transform.FindChild("Cross").gameObject.SetActive(false);
        this.transform.FindChild("Niya").gameObject.SetActive(false);
        // Each step before one second has passed since destroyTime, the item shrinks to 80% of its
        // scale. Example: at 50 steps per second the scale falls to about 0.8^50, roughly 0.00001,
        // before the item is removed.
        if (Time.time - this.destroyTime >= 1)
        {
            // Requires a ColFlag component on the same object; it is unregistered before the
            // object is destroyed.
            this.transform.GetComponent<ColFlag>().removeItem(this.transform.GetComponent<ColFlag>());

            Destroy(this.gameObject);
        }
        else
        {
            this.transform.localScale *= 0.8f;
        }
    }
}
