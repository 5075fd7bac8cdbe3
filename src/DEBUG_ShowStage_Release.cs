using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps a Text reference only; Start does nothing.
/// </summary>
public class DEBUG_ShowStage_Release : MonoBehaviour {
	public Text text;

	// Use this for initialization
	void Start () {
	
	}
}
