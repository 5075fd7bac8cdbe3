using UnityEngine;

public class TouchEffectParticle : MonoBehaviour {

	private ParticleSystem particleSystem;

	// Use this for initialization
	void Start () {
		particleSystem = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		//再生終了したら、破棄する
		if(!particleSystem.IsAlive()) {
			Destroy(gameObject);
		}
	}
}
