using UnityEngine;

/// <summary>
/// All of its methods are empty, so it has no behaviour.
/// </summary>
public class ItemSingleton : MonoBehaviour
{	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnLevelWasLoaded(){
	}
}
