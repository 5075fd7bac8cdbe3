/*
 * When a Field- or Item-tagged collider enters its trigger, the flag plays a sound. If it has a
 * non-kinematic parent, it also makes the parent's edge collider a trigger, turns itself into a
 * solid dynamic body, and kicks itself up and right with a clockwise spin.
 */
using UnityEngine;

public class FlagBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Field" || other.tag == "Item") {
			SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(45);
			if(this.transform.parent && !this.transform.parent.GetComponent<Rigidbody2D>().isKinematic){
				this.transform.parent.GetComponent<EdgeCollider2D>().isTrigger = true;
				this.transform.GetComponent<Rigidbody2D>().isKinematic = false;
				this.transform.GetComponent<BoxCollider2D>().isTrigger = false;
				this.transform.GetComponent<PolygonCollider2D>().isTrigger = false;
				this.transform.GetComponent<Rigidbody2D>().AddForce(new Vector3(1.1f, 1.5f, 0f), ForceMode2D.Impulse);
				this.transform.GetComponent<Rigidbody2D>().AddTorque(-1.5f, ForceMode2D.Impulse);
			}
		}
	}
}
