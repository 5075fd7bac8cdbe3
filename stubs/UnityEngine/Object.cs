// Part of the Unity engine stand-in: Object, GameObject, Component, Behaviour, MonoBehaviour, attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	// Unity's null semantics: a destroyed object is == null and false as a bool.
	public class Object {
		static int nextId;
		string m_Name = "";
		internal readonly int id = ++nextId;
		internal bool destroyed, pendingDestroy;

		public string name {
			get { Component c = this as Component; return c != null && c.go != null ? c.go.name : m_Name; }
			set { Component c = this as Component; if (c != null && c.go != null) c.go.name = value; else m_Name = value; }
		}

		internal static bool Alive (Object o) { return (object)o != null && !o.destroyed; }

		public static bool operator == (Object a, Object b) {
			bool la = Alive(a), lb = Alive(b);
			if (!la || !lb) return la == lb;
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return Alive(o); }

		public override bool Equals (object other) {
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}
		public override int GetHashCode () { return id; }
		public override string ToString () { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy (Object obj) { Engine.Destroy(obj); }
		/// <summary>
		/// A child target marks its whole root hierarchy in this stub, while Unity applies
		/// DontDestroyOnLoad only to root objects and warns for a child.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
			GameObject g = target as GameObject;
			if ((object)g == null && target is Component) g = ((Component)target).go;
			if ((object)g != null) g.tf.root.go.ddol = true;
		}

		public static Object Instantiate (Object original) { return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Cloner.Clone(original, true, position, rotation);
		}
		public static T Instantiate<T> (T original) where T : Object { return (T)Cloner.Clone(original, false, Vector3.zero, Quaternion.identity); }

		public static Object FindObjectOfType (Type type) {
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType (Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject g in Engine.objects) {
				if (g.destroyed || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
		public static T[] FindObjectsOfType<T> () where T : Object {
			Object[] all = FindObjectsOfType(typeof(T));
			T[] r = new T[all.Length];
			for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
			return r;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal Transform tf;
		internal bool m_Active = true, inScene, ddol;
		string m_Tag = "Untagged";

		public GameObject (string name) : this(name, true) {}
		internal GameObject (string name, bool register) {
			this.name = name;
			tf = new Transform();
			tf.go = this;
			components.Add(tf);
			if (register) Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tf; } }
		/// <summary>
		/// Any string is accepted as a tag in this stub, while Unity throws when the tag is not
		/// defined in its tag list.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy {
			get { return m_Active && (tf.par == null || tf.par.go.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (m_Active == value) return;
			bool before = activeInHierarchy;
			m_Active = value;
			Engine.ActiveChanged(this, before);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent (Type type) {
			if (type == typeof(Transform)) return tf;
			if (typeof(RectTransform).IsAssignableFrom(type)) { MakeRect(); return tf; }
			if (NeedsRect(type)) MakeRect();
			if (typeof(UI.Graphic).IsAssignableFrom(type) && GetComponent<CanvasRenderer>() == null) AddComponent(typeof(CanvasRenderer));
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		static bool NeedsRect (Type t) {
			return typeof(UI.Graphic).IsAssignableFrom(t) || typeof(UI.Selectable).IsAssignableFrom(t)
				|| typeof(Canvas).IsAssignableFrom(t) || typeof(CanvasRenderer).IsAssignableFrom(t)
				|| typeof(UI.CanvasScaler).IsAssignableFrom(t);
		}

		// Swaps the plain Transform for a RectTransform, keeping its place in the hierarchy.
		internal void MakeRect () {
			if (tf is RectTransform) return;
			Transform old = tf;
			RectTransform rt = new RectTransform();
			rt.go = this;
			rt.CopyPose(old);
			rt.par = old.par;
			if (old.par != null) old.par.kids[old.par.kids.IndexOf(old)] = rt;
			rt.kids = old.kids;
			foreach (Transform k in rt.kids) k.par = rt;
			components[components.IndexOf(old)] = rt;
			old.destroyed = true;
			tf = rt;
		}

		public T GetComponent<T> () {
			foreach (Component c in components) if (c is T) return (T)(object)c;
			return default(T);
		}
		public Component GetComponent (Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent (string type) {
			foreach (Component c in components) if (c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T> () {
			List<T> r = new List<T>();
			foreach (Component c in components) if (c is T) r.Add((T)(object)c);
			return r.ToArray();
		}
		public T GetComponentInParent<T> () {
			for (Transform t = tf; t != null; t = t.par) {
				if (!t.go.activeInHierarchy) continue;
				T c = t.go.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage (string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			if (!activeInHierarchy) return;
			bool got = false;
			foreach (Component c in components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (Engine.Send(mb, methodName, value, value != null)) got = true;
			}
			if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name) { return Engine.Find(name, true); }
		public static GameObject FindGameObjectWithTag (string tag) {
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject g in Engine.objects) if (!g.destroyed && g.activeInHierarchy && g.tag == tag) r.Add(g);
			return r.ToArray();
		}
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go != null ? go.tf : null; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T> () { return go.GetComponent<T>(); }
		public Component GetComponent (Type type) { return go.GetComponent(type); }
		public Component GetComponent (string type) { return go.GetComponent(type); }
		public T[] GetComponents<T> () { return go.GetComponents<T>(); }
		public T GetComponentInParent<T> () { return go.GetComponentInParent<T>(); }
		public void SendMessage (string methodName) { go.SendMessage(methodName); }
		public void SendMessage (string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component {
		[SerializeField] bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null) Engine.EnabledChanged(mb);
			}
		}
		public bool isActiveAndEnabled { get { return m_Enabled && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, enableSent;

		public void Invoke (string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartRoutine(this, routine); }
		public Coroutine StartCoroutine (string methodName) {
			System.Reflection.MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine(Engine.Call(this, m, null, false) as IEnumerator);
		}
		public static void print (object message) { Debug.Log(message); }
	}

	public class YieldInstruction {}
	public sealed class Coroutine : YieldInstruction {}
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {}

	public abstract class PropertyAttribute : Attribute {}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : PropertyAttribute {
		public readonly float min, max;
		public RangeAttribute (float min, float max) { this.min = min; this.max = max; }
	}
}
