/*
 * Destroys the whole GameObject that carries this component.
 */
using UnityEngine;

public class TouchEffectSprite : MonoBehaviour {

	public void OnCompleteAnimation(){
		Destroy (gameObject);
	}
}
