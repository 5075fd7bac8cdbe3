/*
 * A projectile that adds itself to the game manager's monster list and is launched along its local
 * up axis with an impulse of throwForce. It keeps itself at the front of the activated list while
 * alive and drops out of that list once dead, showing deathSprite.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public bool death; //포탄의 사망 상태
	private bool SoundFrag = true;
	public Sprite deathSprite;
	public float throwForce = 10f;
	
	// Use this for initialization
	void Awake () {
		
	}

	void Start () {
		gameManager.monstersList.Add (this.transform);
		death = false;
		transform.GetComponent<Rigidbody2D> ().AddForce (transform.up * throwForce, ForceMode2D.Impulse);
	}
	
	// Update is called once per frame
	void Update () {
		if(!death && !gameManager.activated.Contains(this.transform))
			gameManager.activated.Insert(0, this.transform);
		if(death){
			gameManager.activated.Remove(this.transform);
		}
	}

	void FixedUpdate(){
		if(death)
		{
			transform.GetComponent<SpriteRenderer>().sprite = deathSprite;
		}
	}

	void OnCollisionEnter2D(Collision2D other){
		if(other.transform.tag == "fieldObject" || other.transform.tag == "monster")
		{
			// A name containing "Cannon" is ignored, so touching a cannon never kills the bullet.
			if(other.transform.name.IndexOf("Cannon") < 0){
				if(!death && !gameManager.lose)
				{
					death = true;
					SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(34);
				}
			}
		}
	}
}
