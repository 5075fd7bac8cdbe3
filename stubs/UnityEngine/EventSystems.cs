// Part of the Unity engine stand-in: EventSystem, pointer events and EventTrigger.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems {

	public interface IEventSystemHandler {}
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown (PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp (PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick (PointerEventData eventData); }

	public class BaseEventData {
		public BaseEventData (EventSystem eventSystem) {}
	}

	public class PointerEventData : BaseEventData {
		public Vector2 position;
		public PointerEventData (EventSystem eventSystem) : base(eventSystem) {}
	}

	public struct RaycastResult {
		public GameObject gameObject;
	}

	public enum EventTriggerType {
		PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll,
		UpdateSelected, Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel
	}

	public abstract class UIBehaviour : MonoBehaviour {
		public virtual bool IsActive () { return isActiveAndEnabled; }
	}

	/// <summary>
	/// Only pointer down, up and click reach the triggers in this stub, so entries of the other
	/// EventTriggerType values never fire, unlike Unity's EventTrigger.
	/// </summary>
	public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData> {}

		[Serializable]
		public class Entry {
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		void Fire (EventTriggerType id, BaseEventData data) {
			foreach (Entry e in triggers.ToArray()) if (e.eventID == id && e.callback != null) e.callback.Invoke(data);
		}
		public virtual void OnPointerDown (PointerEventData eventData) { Fire(EventTriggerType.PointerDown, eventData); }
		public virtual void OnPointerUp (PointerEventData eventData) { Fire(EventTriggerType.PointerUp, eventData); }
		public virtual void OnPointerClick (PointerEventData eventData) { Fire(EventTriggerType.PointerClick, eventData); }
	}

	// current: the scene's EventSystem, else one the engine makes outside the scene.
	public class EventSystem : UIBehaviour {
		internal static EventSystem fallback;

		public static EventSystem current {
			get {
				foreach (GameObject g in Engine.objects) {
					if (g.destroyed || !g.activeInHierarchy) continue;
					EventSystem es = g.GetComponent<EventSystem>();
					if (es != null && es.enabled) return es;
				}
				// Unity's EventSystem.current is null when no EventSystem is active, whereas this
				// stub never returns null.
				if (fallback == null) fallback = new GameObject("EventSystem", false).AddComponent<EventSystem>();
				return fallback;
			}
		}

		// Active Image, RawImage, Text and Button objects whose rect holds the point, topmost first.
		public void RaycastAll (PointerEventData eventData, List<RaycastResult> raycastResults) {
			raycastResults.Clear();
			List<GameObject> drawn = new List<GameObject>();
			foreach (GameObject g in Engine.objects) if (!g.destroyed && g.tf.par == null) Walk(g, drawn);
			for (int i = drawn.Count - 1; i >= 0; i--) {
				GameObject g = drawn[i];
				RectTransform rt = g.tf as RectTransform;
				if (rt == null || !Hit(g)) continue;
				Vector3 p = rt.position, s = rt.lossyScale;
				float w = Math.Abs(rt.sizeDelta.x * s.x) / 2f, h = Math.Abs(rt.sizeDelta.y * s.y) / 2f;
				Vector2 q = eventData.position;
				// The hit rect is centred on the position whatever the pivot, and rotation is
				// ignored, which Unity's raycaster takes into account.
				if (q.x >= p.x - w && q.x <= p.x + w && q.y >= p.y - h && q.y <= p.y + h)
					raycastResults.Add(new RaycastResult { gameObject = g });
			}
		}

		static void Walk (GameObject g, List<GameObject> drawn) {
			if (!g.activeInHierarchy) return;
			drawn.Add(g);
			foreach (Transform k in g.tf.kids) Walk(k.go, drawn);
		}

		static bool Hit (GameObject g) {
			foreach (Component c in g.components) {
				UI.Graphic gr = c as UI.Graphic;
				if (gr != null && gr.enabled && gr.raycastTarget) return true;
				// Unity's GraphicRaycaster hits only Graphic components, but this stub also counts
				// an enabled Button that has no Graphic.
				if (c is UI.Button && ((UI.Button)c).enabled) return true;
			}
			return false;
		}
	}
}
