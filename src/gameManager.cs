using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Garvevik;
public class gameManager : MonoBehaviour
{
    //monstersList記録pos開始したベジタブル推倒モンスターを記録すべき
    //ゲームルールによってflagは存在するかを検査する
    public static ArrayList activated;
    public static ArrayList monstersList;
    // save all of fieldObject ,merely be using as need to recover own velocity.
    public static GameObject[] fieldObjects;
    //to judge whether win or lose is happened.
    public bool victory = false;
    public static bool lose = false;
    //to know whether the monster is still living.
    bool alive;
    //handle manager.
    private ItemManager itemManager;
    HeroAction hero;
    //  Resource Label
    GameObject prefab;
    GameObject missLabel;
    public static ArrayList ItemsInfo = new ArrayList();

	public static bool isCoCoStarted = false;

    public GameObject tutorialMissPanel;
    
    //flag to pop message one time.
    bool showMessage = true;
    bool showMiss = true;
    void Awake()
    {
		// Static state survives scene reloads, so it is reset here on every load.
		isCoCoStarted = false;
        activated = new ArrayList();
        monstersList = new ArrayList();
        // Requires a "Hero" object and the "Prefabs/MissLabel" resource to exist, otherwise this
        // throws on load.
        hero = GameObject.Find("Hero").GetComponent<HeroAction>();
        prefab = (GameObject)Resources.Load("Prefabs/MissLabel");
        missLabel = Instantiate(prefab);
    }

    
    void Start()
    {
        victory = false;
        lose = false;
        fieldObjects = GameObject.FindGameObjectsWithTag("fieldObject");
        itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
        itemManager.showItemIllusion();
    }

    void FixedUpdate()
    {
        if(lose)
        {
            hero.move = false;
        }

        // The showMiss flag makes the miss result, sound and achievement report happen once per loss.
        if (lose && showMiss)
        {
            //pop miss result.

            SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(41);
            missLabel.transform.parent = GameObject.Find("root/CanvasFront/Panel").gameObject.transform;
            missLabel.transform.localScale = new Vector3(1, 1, 1);
            missLabel.transform.localPosition = new Vector3(0, 0, 0);
            missLabel.transform.SetAsFirstSibling();
            DominoAchievement.ReportProgress(11);
            GameObject.Find("root/CanvasFront/Panel/ResetButton").GetComponent<Animator>().SetTrigger("Attention");
            // The tutorial miss panel appears only on the first miss ever, and only in levels
            // named 5 or lower. Level names must parse as integers or int.Parse throws.
            if(SaveDataManager.GetInt("ExperiencedMiss",0)==0 && int.Parse(Application.loadedLevelName)<=5)
            {
                tutorialMissPanel.gameObject.SetActive(true);
                SaveDataManager.SetInt("ExperiencedMiss", 1);
            }
           
            showMiss = false;

        }

        // Victory holds when no listed monster is still alive and the hero has not lost. An empty
        // monstersList therefore means immediate victory.
        alive = false;

        // alive details
        if (monstersList != null)
        {
            foreach (UnityEngine.Object Monster in monstersList)
            {
                // Entries that are not Transforms, or that lack a MonsterBehavior, are treated as
                // dead.
                if (Monster is Transform)
                {
                    MonsterBehavior monsterBehavior = ((Transform)Monster).GetComponent<MonsterBehavior>();
                    if (monsterBehavior && monsterBehavior.death == false)
                    {
                        alive = true;
                        break;
                    }
                }
            }
        }

        // Judge flag.
        if (alive == false && lose == false)
        {
            victory = true;
        }


        // critical flag,
        if (victory && showMessage)
        {
            // to let hero earth soundly.
            GameObject.Find("Hero").GetComponent<HeroAction>().move = false;
            // unicast message once.
            showMessage = false;

            //Delay of appearances.
            Invoke("victoryPop", 1f);

            // Level "1" additionally shows the tutorial end panel.
            if (Application.loadedLevelName == "1")
            {
                GameObject.Find("CanvasFront").transform.FindChild("TutorialEPanel").gameObject.SetActive(true);
            }
            showMessage = false;

        }





    }
    // Victory pop 
    void victoryPop()
    {
        if (RecPopUpManager.recordFlag)
        {
            StartCoroutine("recEnd");
        }

        gameObject.GetComponent<ResultPopUpManager>().PopUp();
    }
    //the time to initiate run.
    public void SetRigidbody2D()
    {
        // Remove function of "Start" button.
        GameObject.Find("StageStartButton").GetComponent<Button>().enabled = false;
        isCoCoStarted = true;
        // Let monster being controled by physical engine
        itemManager.getCameraSwipe().enabled = false;
        CameraMove.OpeningFrag = false;
        // Collision sounds start from clip index 1 on each run.
        StageManager.SoundCount = 1;
        // Inactivate item panel
        GameObject.Find("Bag").SetActive(false);
        itemManager.ItemStick.transform.gameObject.SetActive(false);
        itemManager.ItemBall.transform.gameObject.SetActive(false);
        itemManager.ItemSpear.transform.gameObject.SetActive(false);
        // Every entry in monstersList must be a Transform with a MonsterBehavior here, or the cast
        // or access throws.
        foreach (Transform Monster in monstersList)
        {
            MonsterBehavior monsterBehavior = Monster.GetComponent<MonsterBehavior>();

            if (!monsterBehavior.keepKinematic)
            {
                monsterBehavior.releaseKinematic();
            }
        }

		foreach (Transform item in itemManager.Item.transform) {
			item.GetComponent<Rigidbody2D> ().isKinematic = false;
			// Placed items become physics bodies with gravity scale 4. Balls named "ShortBall" use
			// a circle collider and every other item a box collider.
			item.GetComponent<Rigidbody2D> ().gravityScale = 4;
			item.GetComponent<Rigidbody2D> ().freezeRotation = false;
            if (item.name.IndexOf("ShortBall") >= 0)
            {
                item.GetComponent<CircleCollider2D>().enabled = true;
            }
            else
            {
                item.GetComponent<BoxCollider2D>().enabled = true;
            }
            item.GetComponent<ColFlag>().enabled = false;
			item.transform.FindChild ("Circle").GetComponent<SpriteRenderer> ().enabled = false;
			item.transform.FindChild ("Cross").GetComponent<SpriteRenderer> ().enabled = false;
			item.transform.FindChild ("Niya").GetComponent<SpriteRenderer> ().enabled = false;
			item.GetComponent<ItemBehavior> ().changeOrderInLayer (6);
		}




        foreach (GameObject FieldObject in fieldObjects)
        {
            //change the balance board to be able to rotate
            if (FieldObject.name.IndexOf("woodBar") >= 0)
            {
                FieldObject.transform.FindChild("wing").GetComponent<Rigidbody2D>().isKinematic = false;
            }

        }
		Transform heroTransform = GameObject.Find ("Hero").transform;
		// Puts the camera 10 × aspect − 2 to the right of the hero and 6 above. For example, with
		// a 16:9 aspect ratio the offset is about 15.8.
		Camera.main.transform.position = new Vector3 (heroTransform.position.x - 2 + 10 * Camera.main.aspect, heroTransform.position.y + 6, -10);

		Camera.main.orthographicSize = 10;


        //hero animation to close book
        GameObject.Find("Hero").GetComponent<HeroAnimationController>().shiftWalking();
    }
    

    public void Reset()
    {
        CameraMove.ResetCamera = true;    
        // LoadLevel completes on the next frame, so the following lines still run on the current
        // scene.
        Application.LoadLevel(Application.loadedLevelName);
        Camera.main.transform.GetComponent<CameraMove>().focusFlag = false;
        isCoCoStarted = false;
    }


    public Transform TouchObject()
    {
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition); 
        // A ray along −z from the touch point picks the topmost 2D collider. Only objects named
        // ShortStick, Ball or Spear are returned, and only on a press while no menu is open.
        RaycastHit2D hit = Physics2D.Raycast(point, -Vector3.forward);
        Transform objHit = null;

        // if nothing was hit, 'hit.collider' is null.
        // In such a case you will get an error if you try to do hit.collider.gameObject.
        if (Input.GetMouseButtonDown(0) && MenuPopUpManager.openFlag == false && hit)
        {
            //Now only can control the controling objects
			if (hit.transform.name.IndexOf ("ShortStick") >= 0 || hit.transform.name.IndexOf ("Ball") >= 0 || hit.transform.name.IndexOf ("Spear") >= 0)
            {
                objHit = hit.transform;
            }
        }
        return objHit;
    }

	public static MonsterBehavior getMonsterBehavior(Transform monster){
		MonsterBehavior temp = monster.GetComponent<MonsterBehavior> ();

		if (temp == null) {
			// Falls back to the parent so hits on child colliders resolve to their monster.
			temp = monster.GetComponentInParent<MonsterBehavior> ();
		}

		return temp;
	}


    IEnumerator recEnd()
    {
        // Waits 2 seconds so the recording captures the victory before it stops and the share view
        // opens.
        yield return new WaitForSeconds(2f);

        LobiManager.Stop();

        LobiManager.ShowView("魔王多米诺的推倒法", "关卡  " + Application.loadedLevelName + "通过了！！    ", 0, string.Empty, string.Empty);

        RecPopUpManager.recordFlag = false;
    }

    public static void clearItemsInfo()
	{
		ItemsInfo.Clear ();
	}
}
