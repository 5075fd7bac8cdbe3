// Part of the Unity engine stand-in: Instantiate's deep copy of a GameObject hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	// Copies what Unity serializes: public and [SerializeField] fields, base classes included.
	// References into the copied hierarchy point into the copy.
	static class Cloner {
		static readonly object Skip = new object();

		internal static Object Clone (Object original, bool setPose, Vector3 pos, Quaternion rot) {
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if ((object)src == null && original is Component) src = ((Component)original).go;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if ((object)src == null) {
				Object asset = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, asset, map, 0);
				asset.name = original.name + "(Clone)";
				return asset;
			}
			List<GameObject> made = new List<GameObject>();
			List<Component> pairs = new List<Component>();
			GameObject root = CopyTree(src, map, made, pairs);
			for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map, 0);
			root.name = src.name + "(Clone)";
			root.tf.position = setPose ? pos : src.tf.position;
			root.tf.rotation = setPose ? rot : src.tf.rotation;
			root.tf.localScale = src.tf.localScale;
			foreach (GameObject g in made) Engine.Register(g);
			Engine.ActiveChanged(root, false);
			return (Object)map[original];
		}

		static GameObject CopyTree (GameObject src, Dictionary<object, object> map, List<GameObject> made, List<Component> pairs) {
			GameObject g = new GameObject(src.name, false);
			if (src.tf is RectTransform) {
				g.MakeRect();
				((RectTransform)g.tf).sizeDelta = ((RectTransform)src.tf).sizeDelta;
			}
			g.tf.CopyPose(src.tf);
			g.tag = src.tag;
			g.m_Active = src.m_Active;
			map[src] = g;
			map[src.tf] = g.tf;
			made.Add(g);
			foreach (Component c in src.components) {
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				map[c] = n;
				pairs.Add(c);
				pairs.Add(n);
			}
			foreach (Transform k in src.tf.kids) {
				GameObject child = CopyTree(k.go, map, made, pairs);
				child.tf.par = g.tf;
				g.tf.kids.Add(child.tf);
			}
			return g;
		}

		static void CopyFields (object src, object dst, Dictionary<object, object> map, int depth) {
			for (Type k = src.GetType(); k != null && k != typeof(Object) && k != typeof(object); k = k.BaseType) {
				foreach (FieldInfo f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (!Serializable(f.FieldType)) continue;
					object v = CopyValue(f.GetValue(src), map, depth);
					if (v != Skip) f.SetValue(dst, v);
				}
			}
		}

		static bool Serializable (Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
			if (typeof(Object).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
			return t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static object CopyValue (object v, Dictionary<object, object> map, int depth) {
			if (v == null) return null;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			// Unity's Instantiate copies a UnityEvent's persistent listeners, but this stub gives
			// every copied UnityEvent field a fresh, empty event, so listeners set on the original
			// are not carried over.
			if (v is Events.UnityEventBase) return Activator.CreateInstance(t, true);
			if (v is Array) {
				Array a = (Array)v, r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return r;
			}
			if (v is IList && t.IsGenericType) {
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) l.Add(CopyValue(e, map, depth));
				return l;
			}
			if (depth > 7) return Skip;
			object n = Activator.CreateInstance(t, true);
			CopyFields(v, n, map, depth + 1);
			return n;
		}
	}
}
