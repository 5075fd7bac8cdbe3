// Part of the Unity engine stand-in: rendering, camera, animation, particles, audio and canvas components.
using System.Collections.Generic;

namespace UnityEngine {

	public class Sprite : Object {}
	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class AnimationClip : Object {}
	public class AudioClip : Object {}

	// Bounds: the transform's position, sized by its lossy scale.
	public class Renderer : Component {
		[SerializeField] bool m_Enabled = true;
		public int sortingOrder;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	// Orthographic; Screen is 1280 x 720.
	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public bool orthographic = true;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// The enabled camera on the first active object tagged MainCamera.
		public static Camera main {
			get {
				foreach (GameObject g in Engine.objects) {
					if (g.destroyed || g.tag != "MainCamera" || !g.activeInHierarchy) continue;
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint (Vector3 s) {
			Vector3 p = transform.position;
			float k = orthographicSize / (Screen.height / 2f);
			return new Vector3(p.x + (s.x - Screen.width / 2f) * k, p.y + (s.y - Screen.height / 2f) * k, p.z + s.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 w) {
			Vector3 p = transform.position;
			float k = (Screen.height / 2f) / orthographicSize;
			return new Vector3((w.x - p.x) * k + Screen.width / 2f, (w.y - p.y) * k + Screen.height / 2f, w.z - p.z);
		}
	}

	public struct AnimatorStateInfo {
		internal string state;
		public bool IsName (string name) { return name == state || name == "Base Layer." + state; }
	}

	// Parameters and the current state are plain state; the host plays the clips.
	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, int> ints = new Dictionary<string, int>();
		string state = "";

		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetTrigger (string name) { bools[name] = true; }
		public void SetInteger (string name, int value) { ints[name] = value; }
		public int GetInteger (string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
		public void Play (string stateName) { state = stateName; }
		public void Play (string stateName, int layer) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) { return new AnimatorStateInfo { state = state }; }
	}

	// Alive for duration seconds of scaled time after Play; plays when first activated if playOnAwake.
	public class ParticleSystem : Component {
		public bool playOnAwake = true;
		public float duration = 1f;
		bool played, awoken;
		double playTime;

		internal void Awoken () {
			if (awoken) return;
			awoken = true;
			if (playOnAwake) Play();
		}

		public void Play () { played = true; playTime = Time.now; }
		public bool IsAlive () { return played && Time.now - playTime < duration - 1e-6; }
	}

	// Play and PlayOneShot report "sound: clip" ("music: clip" for a looping Play) unless silenced.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f;
		public void Play () {
			Tell(clip, loop ? "music: " : "sound: ");
		}
		public void PlayOneShot (AudioClip clip) { Tell(clip, "sound: "); }
		public void PlayOneShot (AudioClip clip, float volumeScale) { if (volumeScale > 0f) Tell(clip, "sound: "); }

		void Tell (AudioClip c, string kind) {
			if (c == null || mute || volume <= 0f || AudioListener.volume <= 0f || !isActiveAndEnabled) return;
			Engine.Report(kind + c.name);
		}
	}

	public class AudioListener : Behaviour {
		public static float volume { get; set; } = 1f;
	}

	public class Canvas : Behaviour {}
	public class CanvasRenderer : Component {}
}
