using UnityEngine;

/// <summary>
/// Base for the managers that live once. Instance is the first T found and stays that object while
/// it lives, so a copy made by a scene reload can tell itself apart and leave.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<T> ();
			}
			return instance;
		}
	}

	// Subclasses with their own Awake do the same check themselves.
	void Awake () {
		if (this != Instance) {
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
	}
}
