// host: the start that does the engine's part — little helpers that make scene objects as Unity's editor would.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

static class Build {

	// A plain object under parent at local (x, y).
	public static GameObject Go (string name, Transform parent = null, float x = 0, float y = 0) {
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.SetParent (parent, false);
		}
		go.transform.localPosition = new Vector3 (x, y, 0);
		return go;
	}

	// A world object drawn by a blank sprite, scaled to (sx, sy).
	public static GameObject Thing (string name, Transform parent, float x, float y, float sx = 1, float sy = 1) {
		GameObject go = Go (name, parent, x, y);
		go.transform.localScale = new Vector3 (sx, sy, 1);
		go.AddComponent<SpriteRenderer> ().sprite = Art (name);
		return go;
	}

	// Blank art and sound, named like the asset they stand for.
	public static Sprite Art (string name) {
		return Resources.Load<Sprite> (name);
	}

	public static AudioClip Clip (string name) {
		return Resources.Load<AudioClip> (name);
	}

	public static Rigidbody2D Body (GameObject go, bool kinematic = true) {
		Rigidbody2D rb = go.AddComponent<Rigidbody2D> ();
		rb.isKinematic = kinematic;
		return rb;
	}

	public static BoxCollider2D Box (GameObject go, float w, float h, bool trigger = false, float ox = 0, float oy = 0) {
		BoxCollider2D c = go.AddComponent<BoxCollider2D> ();
		c.size = new Vector2 (w, h);
		c.offset = new Vector2 (ox, oy);
		c.isTrigger = trigger;
		return c;
	}

	public static CircleCollider2D Circle (GameObject go, float r, bool trigger = false) {
		CircleCollider2D c = go.AddComponent<CircleCollider2D> ();
		c.radius = r;
		c.isTrigger = trigger;
		return c;
	}

	// The orthographic camera tagged MainCamera, at z -10.
	public static GameObject MainCamera (float x, float y, float size) {
		GameObject go = Go ("Main Camera", null, x, y);
		go.transform.position = new Vector3 (x, y, -10);
		go.tag = "MainCamera";
		Camera cam = go.AddComponent<Camera> ();
		cam.orthographic = true;
		cam.orthographicSize = size;
		go.AddComponent<AudioListener> ();
		return go;
	}

	public static void Events () {
		Go ("EventSystem").AddComponent<EventSystem> ();
	}

	// A screen canvas; its children are placed in screen pixels.
	public static Canvas UiCanvas (string name, Transform parent = null) {
		GameObject go = Go (name, parent);
		Canvas canvas = go.AddComponent<Canvas> ();
		go.AddComponent<CanvasScaler> ().referenceResolution = new Vector2 (1280, 720);
		((RectTransform)go.transform).sizeDelta = new Vector2 (1280, 720);
		return canvas;
	}

	public static RectTransform UiRect (string name, Transform parent, float x, float y, float w, float h) {
		GameObject go = Go (name, parent, x, y);
		RectTransform rt = go.AddComponent<RectTransform> ();
		rt.sizeDelta = new Vector2 (w, h);
		return rt;
	}

	public static Image Img (string name, Transform parent, float x, float y, float w, float h) {
		Image image = UiRect (name, parent, x, y, w, h).gameObject.AddComponent<Image> ();
		image.sprite = Art (name);
		return image;
	}

	public static Text Label (string name, Transform parent, float x, float y, string text, float w = 600, float h = 60) {
		Text t = UiRect (name, parent, x, y, w, h).gameObject.AddComponent<Text> ();
		t.text = text;
		return t;
	}

	public static Button Btn (string name, Transform parent, float x, float y, float w = 200, float h = 80) {
		Image image = Img (name, parent, x, y, w, h);
		Button b = image.gameObject.AddComponent<Button> ();
		return b;
	}

	// A popup or panel: an image that the scripts show, hide and scale.
	public static CanvasRenderer Panel (string name, Transform parent, float x, float y, float w, float h, bool active = false) {
		Image image = Img (name, parent, x, y, w, h);
		image.gameObject.SetActive (active);
		return image.GetComponent<CanvasRenderer> ();
	}

	// A full-screen button under a popup that closes it when tapped.
	public static Button Guard (string name, Transform canvas) {
		Button b = Btn (name, canvas, 640, 360, 1280, 720);
		b.gameObject.SetActive (false);
		return b;
	}

	public static void Wire (Button b, UnityAction action) {
		b.onClick.AddListener (action);
	}

	// An EventTrigger entry, as the inspector's Event Trigger list holds them.
	public static void Trigger (GameObject go, EventTriggerType type, UnityAction action) {
		EventTrigger trigger = go.GetComponent<EventTrigger> ();
		if (trigger == null) {
			trigger = go.AddComponent<EventTrigger> ();
		}
		EventTrigger.Entry entry = new EventTrigger.Entry ();
		entry.eventID = type;
		entry.callback.AddListener ((BaseEventData data) => action ());
		trigger.triggers.Add (entry);
	}

	// Takes go out of the scene as a prefab.
	public static GameObject Prefab (GameObject go) {
		return Engine.Prefab (go);
	}

	// Fills a [SerializeField] private field, as the inspector does.
	public static void Set (object target, string field, object value) {
		FieldInfo f = target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		f.SetValue (target, value);
	}

	// The touch effects that TouchPad spawns, and the pad itself.
	public static void Touches () {
		GameObject sprite = Thing ("TouchEffectSprite", null, 0, 0);
		sprite.AddComponent<Animator> ().enabled = false;
		sprite.AddComponent<TouchEffectSprite> ();
		ClipEvents.Add (sprite, 0.3f, "OnCompleteAnimation");
		GameObject particle = Go ("TouchEffectParticle");
		particle.AddComponent<ParticleSystem> ();
		particle.AddComponent<TouchEffectParticle> ();
		TouchPad pad = Go ("TouchPad").AddComponent<TouchPad> ();
		pad.effectPrefab = Prefab (sprite);
		pad.effectParticlePrefab = Prefab (particle);
	}

	// The sound popup of Title and StageSelect, on the object that holds OptionPopUpManager.
	public static OptionPopUpManager OptionPopUp (GameObject owner, Transform canvas) {
		OptionPopUpManager option = owner.AddComponent<OptionPopUpManager> ();
		option.popUpGuard = Guard ("OptionGuard", canvas);
		option.optionPopUp = Panel ("OptionPopUp", canvas, 640, 360, 600, 400);
		Transform p = option.optionPopUp.transform;
		Label ("OptionTitle", p, 0, 140, "Sound");
		option.soundOnBtn = Btn ("SoundOnBtn", p, -120, 0);
		option.soundOffBtn = Btn ("SoundOffBtn", p, 120, 0);
		option.closeBtn = Btn ("OptionCloseBtn", p, 0, -140);
		return option;
	}

	// Button sounds: each button with its sound id.
	public static void Sounds (GameObject owner, Button[] buttons, int[] ids) {
		UISoundManager sounds = owner.AddComponent<UISoundManager> ();
		sounds.buttons.AddRange (buttons);
		sounds.seNum.AddRange (ids);
	}
}
