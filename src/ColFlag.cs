using UnityEngine;

/// <summary>
/// On each placeable item: whether it may be put where it lies (Circle) or not (Cross: things
/// can't be put on coins), and what it lies on. It keeps the start button's item list current.
/// </summary>
public class ColFlag : MonoBehaviour {

	public bool PutFlag = true;
	public ItemBehavior itemBehavior;

	private StartButton startButton;
	private Transform putPlace;		//乗っているモンスターかアイテム
	private int coinCount;			//重なっているコインの数
	private bool lastPutFlag;
	private bool lastCatched;

	void Awake () {
		itemBehavior = GetComponent<ItemBehavior> ();
	}

	void Start () {
		startButton = FindObjectOfType<StartButton> ();
		startButton.Items.Add (this);
		startButton.CheckPutFlag ();
	}

	void Update () {
		PutFlag = coinCount == 0;
		transform.FindChild ("Circle").GetComponent<SpriteRenderer> ().enabled = PutFlag;
		transform.FindChild ("Cross").GetComponent<SpriteRenderer> ().enabled = !PutFlag;
		// The start button is checked again whenever an item is put, held or becomes misplaced.
		if (PutFlag != lastPutFlag || itemBehavior.isCatched != lastCatched) {
			lastPutFlag = PutFlag;
			lastCatched = itemBehavior.isCatched;
			startButton.CheckPutFlag ();
		}
	}

	public Transform getPutCheck () {
		return putPlace;
	}

	public void removeItem (ColFlag colFlag) {
		startButton.removeItem (colFlag);
		startButton.CheckPutFlag ();
	}

	void OnTriggerEnter2D (Collider2D other) {
		Touch (other.transform, true);
	}

	void OnTriggerExit2D (Collider2D other) {
		Touch (other.transform, false);
	}

	void OnCollisionEnter2D (Collision2D other) {
		Touch (other.transform, true);
	}

	void OnCollisionExit2D (Collision2D other) {
		Touch (other.transform, false);
	}

	void Touch (Transform other, bool enter) {
		if (other.tag == "FieldCoin") {
			coinCount += enter ? 1 : -1;
		} else if (other.tag == "monster" || other.tag == "Item") {
			if (enter) {
				putPlace = other;
			} else if (putPlace == other) {
				putPlace = null;
			}
		}
	}
}
