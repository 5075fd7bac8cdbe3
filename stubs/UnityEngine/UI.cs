// Part of the Unity engine stand-in: UnityEvent and the UI components (Image, RawImage, Text, Button, CanvasScaler).
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events {

	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	// Listeners added at run time; Instantiate does not copy them.
	public abstract class UnityEventBase {}

	public class UnityEvent : UnityEventBase {
		List<UnityAction> calls = new List<UnityAction>();

		public void AddListener (UnityAction call) { calls.Add(call); }
		public void RemoveAllListeners () { calls.Clear(); }
		public void Invoke () { foreach (UnityAction a in calls.ToArray()) a(); }
	}

	public class UnityEvent<T0> : UnityEventBase {
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener (UnityAction<T0> call) { calls.Add(call); }
		public void RemoveAllListeners () { calls.Clear(); }
		public void Invoke (T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.UI {

	public class Graphic : UIBehaviour {
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Image : Graphic { public Sprite sprite; }
	public class RawImage : Graphic { public Texture texture; }
	public class Text : Graphic { public string text = ""; }

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler {
		public bool interactable = true;

		public bool IsInteractable () { return interactable; }
		/// <summary>
		/// These do nothing here, unlike Unity's Selectable, which updates its pressed state and
		/// transition visuals.
		/// </summary>
		public virtual void OnPointerDown (PointerEventData eventData) {}
		public virtual void OnPointerUp (PointerEventData eventData) {}
	}

	// onClick runs on a click when the button is active, enabled and interactable.
	public class Button : Selectable, IPointerClickHandler {
		public class ButtonClickedEvent : UnityEvent {}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		/// <summary>
		/// Every pointer button counts as a click here, since eventData is ignored, unlike Unity's
		/// Button, which reacts only to the left button.
		/// </summary>
		public void OnPointerClick (PointerEventData eventData) {
			if (IsActive() && IsInteractable()) onClick.Invoke();
		}
	}

	public class CanvasScaler : UIBehaviour {
		public Vector2 referenceResolution = new Vector2(800f, 600f);
	}
}
