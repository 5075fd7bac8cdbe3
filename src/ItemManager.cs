/*
 * Lets the player drag stick, ball and spear items from a palette into the stage and return them.
 * Static stock counts are seeded in Start and shown as number sprites loaded from
 * Textures/UI/Number/<count>. Update acts only while CameraMove.OpeningFrag and
 * stageManager.CameraMove are false and no tutorial panel is active. Touching a palette object
 * that has stock spawns a clone, later frames drag it, and release either returns it to stock over
 * itemEntry or snaps it to a setting point. showItemIllusion spawns ghost items that BlinkIllusion
 * toggles every half second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ItemManager : MonoBehaviour {
	private Vector3 _touchPosition;
	public GameObject Item;
	public GameObject StickIllusion;//半透明のイメージ
	public GameObject BallIllusion;//半透明のイメージ
	public GameObject SpearIllusion;//半透明のイメージ
	public int ItemStickCount;
	public int ItemBallCount;
	public int ItemSpearCount;
	/// <summary>
	/// Static, so shared by all instances and kept across scene loads until Start reassigns them.
	/// </summary>
	public static int StickCount;
	public static int BallCount;
	public static int SpearCount;
	public static bool Reset = false;
	public GameObject ShortStick;
	public GameObject ShortBall;
	public GameObject ShortSpear;

	public Button ItemStick;
	public Button ItemBall;
	public Button ItemSpear;

	private Image StickCountImage;
	private Image BallCountImage;
	private Image SpearCountImage;

	private Vector3 objectDistance = new Vector3();

	private Transform itemObject;
	private cameraControl CameraSwipe;
	private gameManager GameManager;
	private StageManager stageManager;
	private Transform previousItem;

	public bool Taosu = false; //アイテム倒れるかどうかのフラグ

	public CircleCollider2D itemEntry;

	private GameObject tutorialSPanel;

	public static bool CatchFlag = false;
	
	void Awake(){
		CameraSwipe= Camera.main.transform.gameObject.GetComponent<cameraControl>();

		StickCountImage = ItemStick.transform.FindChild ("Image").GetComponent<Image> ();
		BallCountImage = ItemBall.transform.FindChild ("Image").GetComponent<Image> ();
		SpearCountImage = ItemSpear.transform.FindChild ("Image").GetComponent<Image> ();
	}

	// Use this for initialization
	void Start () {
		StickCount = ItemStickCount;
		BallCount = ItemBallCount;
		SpearCount = ItemSpearCount;

		ItemStick.transform.gameObject.SetActive (true);
		ItemBall.transform.gameObject.SetActive (true);
		ItemSpear.transform.gameObject.SetActive (true);

		StickCountImage.sprite = Resources.Load<Sprite>("Textures/UI/Number/" + StickCount.ToString());
		BallCountImage.sprite = Resources.Load<Sprite>("Textures/UI/Number/" + BallCount.ToString());
		SpearCountImage.sprite = Resources.Load<Sprite>("Textures/UI/Number/" + SpearCount.ToString());


		GameManager = GameObject.Find ("GameManager").GetComponent<gameManager>();
		stageManager = GameObject.Find ("StageManager").GetComponent<StageManager> ();

		// The static list must already be filled through showItemIllusion for blinking to start;
		// an empty list never starts it.
		if (IllusionList.Count > 0) {
			StartCoroutine ("BlinkIllusion");
		}
		tutorialSPanel = GameObject.Find ("root/CanvasFront/TutorialSPanel");
	}
	
	// Update is called once per frame
	void Update () {
		_touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (!CameraMove.OpeningFrag) {
			if (!stageManager.CameraMove) {

				if (tutorialSPanel == null || tutorialSPanel.activeSelf == false) {

					// itemObject persists between frames; a new touched object is picked only when
					// it is null.
					if (itemObject == null) { 
						// タッチされたオブジェクトをitemObjectに取り込む
						itemObject = GameManager.TouchObject (); 
					}

					if (itemObject) {
						// With stock, a clone appears at the touch point at z -1 under Item and
						// replaces itemObject. With no stock, the palette object fails the clone
						// test below and is dropped.
						if (itemObject.name == "ItemShortStick"&& StickCount>0) {
							GameObject ItemS = GameObject.Instantiate (ShortStick, new Vector3 (_touchPosition.x, _touchPosition.y, -1), Quaternion.identity) as GameObject;
							ItemS.transform.parent = Item.transform;
							StickCount--;
							StickCountImage.sprite = Resources.Load<Sprite>("Textures/UI/Number/" + StickCount.ToString());
							itemObject = ItemS.transform;
						} else if (itemObject.name == "ItemBall" && BallCount>0) {
							GameObject ItemS = GameObject.Instantiate (ShortBall, new Vector3 (_touchPosition.x, _touchPosition.y, -1), Quaternion.identity) as GameObject;
							ItemS.transform.parent = Item.transform;
							BallCount--;
							BallCountImage.sprite = Resources.Load<Sprite>("Textures/UI/Number/" + BallCount.ToString());
							itemObject = ItemS.transform;
						} else if (itemObject.name == "ItemSpear" && SpearCount > 0) {
							GameObject ItemS = GameObject.Instantiate (ShortSpear, new Vector3 (_touchPosition.x, _touchPosition.y, -1), Quaternion.identity) as GameObject;
							ItemS.transform.parent = Item.transform;
							SpearCount--;
							SpearCountImage.sprite = Resources.Load<Sprite>("Textures/UI/Number/" + SpearCount.ToString());
							itemObject = ItemS.transform;
						}
						// Only spawned clones pass this name test; any other touched object is
						// cleared in the else below.
						if (itemObject.name.IndexOf ("ShortStick(Clone)") >= 0 || itemObject.name.IndexOf ("ShortSpear(Clone)") >= 0 || itemObject.name.IndexOf ("ShortBall(Clone)") >= 0) {
							if (Input.GetMouseButton (0)) {
								//マウスボタンが押されたとき
								if (Input.GetMouseButtonDown (0)) {
									//オブジェクトのX/Y軸の差分を取る
									objectDistance = itemObject.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
									itemEntry.enabled = true;
								}
								itemObject.GetComponent<ItemBehavior>().shiftMovable(true);
								itemObject.GetComponent<ItemBehavior>().isCatched = true;
								// Grabbing another item makes the previous one unmovable.
								if (previousItem && itemObject!=previousItem) {
									previousItem.GetComponent<ItemBehavior>().shiftMovable(false);
								}
								itemObject.GetComponent<ItemBehavior>().ItemDragDrop(objectDistance);
							} else if (Input.GetMouseButtonUp (0) && itemObject.GetComponent<ItemBehavior>().isTouching(itemEntry)) {
								if (!itemObject.GetComponent<ItemBehavior> ().destroyItem) {
									ResetItem (itemObject);
								}

							} else {
								//ボタン離した
								itemEntry.enabled = false;
								if(itemObject.GetComponent<ColFlag>().PutFlag){
									SampleSoundManager.Instance.PlaySE(47);
								}

								//置く場所
								Transform putPlace = itemObject.GetComponent<ColFlag>().getPutCheck();
								if (putPlace != null) {
									// Snapping happens only onto monsters other than wheel gears,
									// or onto items whose PutFlag is set, and only where the
									// target grants ItemSettingPermission.
									if (putPlace.tag == "monster") {
										if (putPlace.name.IndexOf ("wheelGear") < 0) {
											MonsterBehavior mb = gameManager.getMonsterBehavior (putPlace);

											if (mb.ItemSettingPermission) {
												itemObject.GetComponent<ItemBehavior> ().fixPositionOnDomino (mb.getItemSettingPoint ());
											}
										}
									} else if (putPlace.tag == "Item") {
								
										if (putPlace.GetComponent<ColFlag> ().PutFlag) {				
											ItemBehavior ib = putPlace.GetComponent<ItemBehavior> ();

											//もし置く場所のアイテムが置かれるチェックポイントが特定な設置ポイントであった場合
											if (ib.ItemSettingPermission) {
												//アイテムの座標をチェックポイントに固定
												itemObject.GetComponent<ItemBehavior> ().fixPositionOnDomino (ib.getItemSettingPoint ());
											}
										}
									}
								}
								// Finishing the drop: hide the Niya child, sort at order 6,
								// remember the item as previousItem and clear itemObject for the
								// next touch.
								itemObject.FindChild ("Niya").gameObject.SetActive (false);
								itemObject.GetComponent<ItemBehavior>().changeOrderInLayer (6);
								itemObject.GetComponent<ItemBehavior>().isCatched = false;
								previousItem = itemObject;
								itemObject = null;
							}

							// Camera swiping is off while the button is held, so dragging an item
							// does not scroll the view.
							CameraSwipe.enabled = !Input.GetMouseButton (0);
						} else {
							itemObject = null;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Returns the vector from obj to mouse.
	/// </summary>
	public Vector3 objDistance(Vector3 obj, Vector3 mouse){
		return mouse - obj;
	}

	public cameraControl getCameraSwipe(){
		return CameraSwipe;
	}

	private void ResetItem(Transform item){

		// The kind is read from itemObject's name; the only caller passes that same transform as
		// item.
		if(itemObject.name.IndexOf("ShortStick(Clone)") >= 0){
			StickCount++;
			StickCountImage.sprite = Resources.Load<Sprite>("Textures/UI/Number/" + StickCount.ToString());
		} else if(itemObject.name.IndexOf("ShortSpear(Clone)") >= 0){
			SpearCount++;
			SpearCountImage.sprite = Resources.Load<Sprite>("Textures/UI/Number/" + SpearCount.ToString());
		} else if(itemObject.name.IndexOf("ShortBall(Clone)") >= 0){
			BallCount++;
			BallCountImage.sprite = Resources.Load<Sprite>("Textures/UI/Number/" + BallCount.ToString());
		}
		item.GetComponent<ItemBehavior>().ResetSettingItem();
	}

	public static ArrayList IllusionList = new ArrayList();
	public void showItemIllusion(){
		ArrayList itemsInfo = gameManager.ItemsInfo;
		// Clears the shared list before refilling it.
		IllusionList.Clear ();
		if (itemsInfo.Count > 0) {
			GameObject IllusionPre;
			// Each Quaternion is a packed record: x, y and z give the position and w gives the
			// item kind. Example: (3, -1, 0, 1) spawns a ball ghost at (3, -1, 0); a w outside 0
			// to 2 is skipped.
			foreach (Quaternion itemInfo in itemsInfo) {
				switch((int)itemInfo.w){
				case 0:
					IllusionPre = StickIllusion;
					break;
				case 1:
					IllusionPre = BallIllusion;
					break;
				case 2 :
					IllusionPre = SpearIllusion;
					break;
				default:
					IllusionPre = null;
					break;
				}
				if(IllusionPre)
				{
					GameObject Illusion = (GameObject)Instantiate(IllusionPre, new Vector3(itemInfo.x,itemInfo.y,itemInfo.z), new Quaternion(0,0,0,0));	
					IllusionList.Add(Illusion);
				}
			}
		}
	}
	private IEnumerator BlinkIllusion(){
		while (true) {
			foreach(GameObject illusion in IllusionList){
				// The list is read on every tick, so ghosts added later blink too; the loop lasts
				// for the component's lifetime.
				illusion.GetComponent<SpriteRenderer>().enabled = !illusion.GetComponent<SpriteRenderer>().enabled;
			}
			yield return new WaitForSeconds (0.5f);
		}
	}
}
