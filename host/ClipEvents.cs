// host: the start that does the engine's part — an animation clip's event: its method is sent once the clip has played.
using UnityEngine;

public class ClipEvents : MonoBehaviour {

	public float time = 0.5f;		// the clip's length
	public string method;			// the event at its end

	private Animator animator;
	private float played;

	void Start () {
		animator = GetComponent<Animator> ();
	}

	// The clip runs while the object's Animator (if any) is enabled.
	void Update () {
		if (animator != null && !animator.enabled) {
			return;
		}
		played += Time.deltaTime;
		if (played >= time && method != null) {
			string send = method;
			method = null;
			SendMessage (send);
		}
	}

	public static void Add (GameObject go, float time, string method) {
		ClipEvents clip = go.AddComponent<ClipEvents> ();
		clip.time = time;
		clip.method = method;
	}
}
