// Stands in for the EMTransition screen transition plugin: Play, then after its duration the completion event.
using UnityEngine;
using UnityEngine.Events;

public class EMTransition : MonoBehaviour {
	// Seconds from Play to completion, in unscaled time.
	public float duration = 1f;
	// Plays by itself when the scene starts (the scene's in-transition).
	public bool playOnStart;
	// The scene wires this to the scripts' OnTransitionComplete.
	public UnityEvent onTransitionComplete = new UnityEvent();

	bool playing;
	float elapsed;

	void Start () {
		if (playOnStart) Play();
	}

	public void Play () {
		playing = true;
		elapsed = 0f;
	}

	void Update () {
		if (!playing) return;
		elapsed += Time.unscaledDeltaTime;
		if (elapsed < duration) return;
		playing = false;
		onTransitionComplete.Invoke();
	}
}
