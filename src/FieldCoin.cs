/*
 * GetCoin hides the coin, disables its circle collider and plays the particle system on its
 * CoinEffect child.
 */
using UnityEngine;

public class FieldCoin : MonoBehaviour {

	public void OnMouseDown () {
	}
	
	public void GetCoin(){
		GetComponent<Renderer>().enabled = false;
		GetComponent<CircleCollider2D>().enabled = false;
		ParticleSystem ps = this.gameObject.transform.FindChild ("CoinEffect").gameObject.GetComponent<ParticleSystem> ();
		ps.Play ();
	}
}
