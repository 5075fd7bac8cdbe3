/*
 * Base component shared by monster dominoes: it tracks whether a monster is moving (active) and
 * fallen (death), keeps gameManager.activated in step with the active flag, swaps sprites and
 * plays sound effects. Subclasses must set activeTransform in Awake, because initializeMonster,
 * called from their Start, already uses it through setActive(false). initializeMonster also
 * registers the monster in gameManager.monstersList. Each subclass's FixedUpdate then decides when
 * to call setActive, setDeath and winning.
 */
using UnityEngine;

public class MonsterBehavior : MonoBehaviour
{
    //アクティブ化しているか
    public bool active;
    // 死んでいるか
    public bool death;

    // 天井から落とした際に用いるためTransformで取っておく
    protected Transform activeTransform;

    // あざとい機能のため
    protected float faceHeroTime = -1;

    // 勝利時に見せる顔の位置
    protected Vector3 winningNodeOffset;

    public bool keepKinematic;

    //アイテムを置くポイント
    protected Vector3 ItemSettingPoint;
    //アイテムを置くポイントのあるモンスターは trueにしておく
    public bool ItemSettingPermission;

    // 変更する顔
    public Sprite deadSprite;
    public Sprite winningSprite;

    public bool soundFlag;
    public float nextCollision;

    public bool faceHero;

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

    // ReturnToTitle時にモンスターに設定するパラメータ群
    protected void initializeMonster()
    {
        this.setActive(false);                          
        this.setDeath(false);
        this.soundFlag = true;
        gameManager.monstersList.Add(this.transform);
    }

    //Monsterをアクティブにする際に用いる
    public void setActive(bool active)
    {
        this.active = active;

        // activated holds moving objects newest first. The Contains check keeps each transform in
        // it at most once, and Remove does nothing when the transform is absent.
        if (active && !gameManager.activated.Contains(activeTransform))
        {
            gameManager.activated.Insert(0, activeTransform);
        }
        if (!active)
        {
            gameManager.activated.Remove(activeTransform);
        }
    }

    public void setDeath(bool death)
    {
        this.death = death;
        // setDeath(false) only clears the flag and leaves the sprite and sound state as they are.
        // On death, the dead face and death sound play once and soundFlag is cleared, which mutes
        // later playMonsterSE(1) calls from the subclasses.
        if (death)
        {
            this.changeSprite(0);
            this.playMonsterSE(0);
            this.soundFlag = false;
        }
    }

    // 条件を満たしたモンスターの顔を変える
    public void changeSprite(int state)
    {
        switch (state)
        {
            case 0: activeTransform.GetComponent<SpriteRenderer>().sprite = this.deadSprite;
                break;
            case 1: activeTransform.GetComponent<SpriteRenderer>().sprite = this.winningSprite;
                break;
            default:
                break;
        }
    }
    // 死んでからどれだけ時間がたとうがこのフラッグがfalseにならない限り行われる「あざとい機能」
    public void winning()
    {
        // The first call only records the time. Later calls switch to the winning face once a
        // second has passed, and clear faceHero so callers stop. faceHeroTime is not reset, so if
        // faceHero is set again the face switches on the next call.
        if (faceHeroTime < 0)
        {
            faceHeroTime = Time.time;
        }
        else
        {
            if ((Time.time - faceHeroTime) >= 1)
            {
                activeTransform.GetComponent<SpriteRenderer>().sprite = this.winningSprite;
                this.faceHero = false;
            }
        }
    }

    protected void playMonsterSE(int SEState)
    {
        switch (SEState)
        {
            case 0:
                // Sound 35 is chosen when the monster has a LastDomino child or its name contains
                // Boss; otherwise sound 34 plays.
                if (this.transform.FindChild("LastDomino") != null || this.transform.name.IndexOf("Boss") >= 0)
                {
                    SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(35);
                }
                else
                {
                    SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(34);
                }
                break;
            case 1:
                SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(StageManager.SoundCount);

                // SoundCount is shared by every monster and advances with each collision sound,
                // stopping at 15. Example: at 14, sound 14 plays and the count becomes 15; every
                // later call plays 15.
                if (StageManager.SoundCount < 15)
                {
                    StageManager.SoundCount++;
                }
                break;
            default:
                break;
        }
    }

    // 時限排除性ドミノの枠組みだけ作っておきます
    public virtual void releaseKinematic()
    {

    }


    // プレイヤーにアイテムセットポイントを教えます
    public Vector3 getItemSettingPoint()
    {
        return this.ItemSettingPoint;
    }

    // モンスターの前に王冠を出力する位置を教えます
    public Vector3 getNodeOffset()
    {
        return this.winningNodeOffset;
    }
}
