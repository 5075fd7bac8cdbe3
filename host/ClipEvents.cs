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

// The hero's animator controller: its state follows the walk and fall flags, and its clips send their events.
public class HeroClips : MonoBehaviour {

	public float step = 0.4f;		// a footstep every step seconds while walking

	private Animator animator;
	private string state = "";
	private float walked;

	void Start () {
		animator = GetComponent<Animator> ();
	}

	void Update () {
		bool walk = animator.GetBool ("walk"), fall = animator.GetBool ("fall");
		string next = walk ? (fall ? "HeroWalkWithoutSword" : "HeroWalk") : (fall ? "HeroTumble" : "HeroWait");
		if (next != state) {
			state = next;
			animator.Play (state);
			if (state == "HeroTumble") {
				SendMessage ("ThrowSoundPlay", 0f);
				SendMessage ("TumbleSoundPlay", 0f);
			}
		}
		if (walk) {
			walked += Time.deltaTime;
			if (walked >= step) {
				walked = 0;
				SendMessage ("WalkSoundPlay", 0);
			}
		}
	}
}

// The physics of a slider joint: while its motor runs it slides, and after a while it reaches its upper limit.
public class SliderMotor : MonoBehaviour {

	public float time = 0.5f;

	private float run;

	void FixedUpdate () {
		SliderJoint2D joint = GetComponent<SliderJoint2D> ();
		if (joint.useMotor) {
			run += Time.deltaTime;
			if (run >= time) {
				joint.limitState = JointLimitState2D.UpperLimit;
			}
		}
	}
}
