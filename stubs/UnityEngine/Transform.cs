// Part of the Unity engine stand-in: Transform and RectTransform (2D: z rotation only).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component, IEnumerable {
		Vector3 lpos;
		float lrot;		// degrees about z
		Vector3 lscale = Vector3.one;
		internal Transform par;
		internal List<Transform> kids = new List<Transform>();

		internal void CopyPose (Transform o) { lpos = o.lpos; lrot = o.lrot; lscale = o.lscale; }

		public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
		public Vector3 localScale { get { return lscale; } set { lscale = value; } }

		internal float worldRot { get { return par == null ? lrot : par.worldRot + lrot; } }

		public Vector3 lossyScale { get { return par == null ? lscale : Vector3.Scale(par.lossyScale, lscale); } }

		public Vector3 position {
			get { return par == null ? lpos : par.TransformPoint(lpos); }
			set { lpos = par == null ? value : par.InverseTransformPoint(value); }
		}
		public Vector3 eulerAngles {
			// Only the z angle is kept: the getter returns 0 for x and y, and the setter ignores
			// them, unlike Unity's full 3D rotation.
			get { return new Vector3(0f, 0f, Mathf.Repeat(worldRot, 360f)); }
			set { lrot = value.z - (par == null ? 0f : par.worldRot); }
		}
		public Quaternion rotation {
			get { return Quaternion.Euler(0f, 0f, worldRot); }
			set { eulerAngles = new Vector3(0f, 0f, value.zAngle); }
		}

		public Vector3 up { get { return Mathf.RotateZ(Vector3.up, worldRot); } }
		public Vector3 right { get { return Mathf.RotateZ(Vector3.right, worldRot); } }

		public Vector3 TransformPoint (Vector3 p) { return position + Mathf.RotateZ(Vector3.Scale(lossyScale, p), worldRot); }
		public Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 s = lossyScale;
			return Vector3.Scale(Mathf.RotateZ(p - position, -worldRot), new Vector3(Inv(s.x), Inv(s.y), Inv(s.z)));
		}
		static float Inv (float f) { return f == 0f ? 0f : 1f / f; }

		// Self space.
		public void Translate (Vector3 translation) { position += Mathf.RotateZ(translation, worldRot); }
		/// <summary>
		/// Only the z part of the given angles is added, and x and y are dropped, unlike Unity,
		/// which applies all three.
		/// </summary>
		public void Rotate (Vector3 eulerAngles) { lrot += eulerAngles.z; }

		public Transform parent { get { return par; } set { SetParent(value, true); } }
		public Transform root { get { return par == null ? this : par.root; } }

		public void SetParent (Transform p) { SetParent(p, true); }
		public void SetParent (Transform p, bool worldPositionStays) {
			if (!Alive(p)) p = null;
			// Making the transform its own parent, or the parent of one of its ancestors, returns
			// here and leaves the hierarchy unchanged.
			for (Transform t = p; t != null; t = t.par) if (t == this) return;
			bool wasActive = go.activeInHierarchy;
			Vector3 wp = position, ws = lossyScale;
			float wr = worldRot;
			if (par != null) par.kids.Remove(this);
			par = p;
			if (par != null) par.kids.Add(this);
			if (par != null && !par.go.inScene && go.inScene) Engine.Prefab(go);
			if (worldPositionStays) {
				position = wp;
				lrot = wr - (par == null ? 0f : par.worldRot);
				Vector3 ps = par == null ? Vector3.one : par.lossyScale;
				lscale = new Vector3(ws.x * Inv(ps.x), ws.y * Inv(ps.y), ws.z * Inv(ps.z));
			}
			Engine.ActiveChanged(go, wasActive);
		}

		public int childCount { get { return kids.Count; } }
		public Transform GetChild (int index) { return kids[index]; }

		// Finds a child by name or by a path of names, inactive ones too.
		public Transform Find (string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform k in t.kids) if (k.go.name == part) { next = k; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild (string name) { return Find(name); }

		public void SetSiblingIndex (int index) {
			if (par == null) return;
			par.kids.Remove(this);
			par.kids.Insert(Mathf.Clamp(index, 0, par.kids.Count), this);
		}
		public void SetAsFirstSibling () { SetSiblingIndex(0); }
		public void SetAsLastSibling () { SetSiblingIndex(int.MaxValue); }

		public IEnumerator GetEnumerator () { return new List<Transform>(kids).GetEnumerator(); }
	}

	// UI objects: position is the centre in screen pixels, the rect is sizeDelta * lossyScale.
	public class RectTransform : Transform {
		public Vector2 sizeDelta = new Vector2(100f, 100f);
	}
}
