// Part of the Unity engine stand-in: 2D colliders, bodies, joints and queries, without dynamics.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum ForceMode2D { Force, Impulse }

	// Bounds come from the transform, rotation ignored.
	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 offset;

		public Rigidbody2D attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.par) {
					Rigidbody2D rb = t.go.GetComponent<Rigidbody2D>();
					if (rb != null && !rb.destroyed) return rb;
				}
				return null;
			}
		}

		public Bounds bounds { get { return Box(); } }

		internal virtual Bounds Box () { return new Bounds(Center(), Vector3.zero); }
		internal Vector3 Center () { return transform.position + Vector3.Scale(offset, transform.lossyScale); }
		/// <summary>
		/// Edge and polygon colliders, and rotated boxes, are tested against their axis-aligned
		/// bounds in this stub, while Unity tests the actual shape.
		/// </summary>
		internal virtual bool Contains (Vector2 p) { return bounds.Contains(p); }

		internal bool Usable { get { return !destroyed && enabled && go.inScene && go.activeInHierarchy; } }

		/// <summary>
		/// Compares bounds at the moment of the call, while Unity answers from the contacts found
		/// in the last physics step.
		/// </summary>
		public bool IsTouching (Collider2D collider) {
			return Physics2D.Pair(this, collider) && bounds.Intersects(collider.bounds);
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;

		internal override Bounds Box () {
			Vector3 s = transform.lossyScale;
			return new Bounds(Center(), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f));
		}
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;

		internal float WorldRadius () {
			Vector3 s = transform.lossyScale;
			return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
		}
		internal override Bounds Box () { float d = 2f * WorldRadius(); return new Bounds(Center(), new Vector3(d, d, 0f)); }
		internal override bool Contains (Vector2 p) { return ((Vector2)Center() - p).magnitude <= WorldRadius(); }
	}

	public class EdgeCollider2D : Collider2D {
		public Vector2[] points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
		internal override Bounds Box () { return Physics2D.PointsBox(this, points); }
	}

	public class PolygonCollider2D : Collider2D {
		public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
		internal override Bounds Box () { return Physics2D.PointsBox(this, points); }
	}

	public class Collider : Component {
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	// The transform's unit cube.
	public class MeshCollider : Collider {
		public override Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	// Keeps its fields; nothing integrates. Kinematic bodies ignore forces.
	public class Rigidbody2D : Component {
		public bool isKinematic, freezeRotation;
		public float gravityScale = 1f, mass = 1f;
		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }

		public void AddForce (Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
			if (isKinematic) return;
			// Velocity changes at once in this stub, while Unity applies the force during the next
			// physics step.
			velocity += force / Mass() * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
		}
		public void AddTorque (float torque, ForceMode2D mode = ForceMode2D.Force) {
			if (isKinematic) return;
			angularVelocity += torque / Mass() * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
		}
		float Mass () { return mass > 0.0001f ? mass : 0.0001f; }
	}

	public class Collision2D {
		public Collider2D collider, otherCollider;
		public Rigidbody2D rigidbody;

		internal Collision2D (Collider2D other, Collider2D self) {
			collider = other;
			otherCollider = self;
			rigidbody = other.attachedRigidbody;
		}

		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
		public GameObject gameObject { get { return transform.gameObject; } }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Vector2 point;
		public float distance;

		public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform {
			get {
				if (collider == null) return null;
				Rigidbody2D rb = rigidbody;
				return rb != null ? rb.transform : collider.transform;
			}
		}
		public static implicit operator bool (RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D {
		// Contacts found at the last fixed step: pair key -> (a, b, trigger).
		internal static Dictionary<(int, int), Contact> contacts = new Dictionary<(int, int), Contact>();

		internal class Contact { public Collider2D a, b; public bool trigger; }

		// Pairs on the same body, or where neither has a body, never touch.
		internal static bool Pair (Collider2D a, Collider2D b) {
			if (!Object.Alive(a) || !Object.Alive(b) || a == b || !a.Usable || !b.Usable) return false;
			Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
			if (ra == null && rb == null) return false;
			return ra != rb;
		}

		internal static Bounds PointsBox (Collider2D c, Vector2[] pts) {
			Vector3 s = c.transform.lossyScale, o = c.Center();
			float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
			foreach (Vector2 p in pts) {
				float x = o.x + p.x * s.x, y = o.y + p.y * s.y;
				x0 = Math.Min(x0, x); x1 = Math.Max(x1, x);
				y0 = Math.Min(y0, y); y1 = Math.Max(y1, y);
			}
			if (pts.Length == 0) return new Bounds(o, Vector3.zero);
			return new Bounds(new Vector3((x0 + x1) / 2f, (y0 + y1) / 2f, o.z), new Vector3(x1 - x0, y1 - y0, 0f));
		}

		static List<Collider2D> All () {
			List<Collider2D> r = new List<Collider2D>();
			foreach (GameObject g in Engine.objects) {
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.components) if (c is Collider2D && ((Collider2D)c).Usable) r.Add((Collider2D)c);
			}
			return r;
		}

		// Each fixed step: overlapping bounds give Enter/Stay/Exit, Trigger if either is a trigger.
		internal static void Contacts () {
			List<Collider2D> cols = All();
			int n = cols.Count;
			Bounds[] box = new Bounds[n];
			Rigidbody2D[] body = new Rigidbody2D[n];
			for (int i = 0; i < n; i++) { box[i] = cols[i].bounds; body[i] = cols[i].attachedRigidbody; }
			Dictionary<(int, int), Contact> now = new Dictionary<(int, int), Contact>();
			for (int i = 0; i < n; i++) {
				for (int j = i + 1; j < n; j++) {
					// Any two distinct bodies, kinematic ones included, give collision messages
					// here, while Unity by default reports kinematic-kinematic and
					// kinematic-static pairs only when one collider is a trigger.
					if ((body[i] == null && body[j] == null) || body[i] == body[j] || !box[i].Intersects(box[j])) continue;
					Collider2D a = cols[i], b = cols[j];
					if (a.id > b.id) { Collider2D t = a; a = b; b = t; }
					now[(a.id, b.id)] = new Contact { a = a, b = b, trigger = a.isTrigger || b.isTrigger };
				}
			}
			Dictionary<(int, int), Contact> old = contacts;
			contacts = now;
			foreach (KeyValuePair<(int, int), Contact> kv in old) {
				Contact c;
				if (now.TryGetValue(kv.Key, out c) && c.trigger == kv.Value.trigger) continue;
				if (!kv.Value.a.destroyed && !kv.Value.b.destroyed) Dispatch(kv.Value, "Exit");
			}
			foreach (KeyValuePair<(int, int), Contact> kv in now) {
				Contact o;
				bool stay = old.TryGetValue(kv.Key, out o) && o.trigger == kv.Value.trigger;
				Dispatch(kv.Value, stay ? "Stay" : "Enter");
			}
		}

		static void Dispatch (Contact c, string phase) {
			string name = (c.trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
			Tell(c.a, c.b, name, c.trigger);
			Tell(c.b, c.a, name, c.trigger);
		}

		// To the collider's object and, when different, its body's object.
		static void Tell (Collider2D self, Collider2D other, string name, bool trigger) {
			object arg = trigger ? (object)other : new Collision2D(other, self);
			Rigidbody2D rb = self.attachedRigidbody;
			Message(self.go, name, arg);
			if (rb != null && rb.go != self.go) Message(rb.go, name, arg);
		}

		// Contact messages reach disabled behaviours too, as in Unity.
		static void Message (GameObject g, string name, object arg) {
			if (!Object.Alive(g) || !g.inScene || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken && !mb.destroyed) Engine.Send(mb, name, arg, true);
			}
		}

		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity); }

		// A zero direction is a point query: the top collider at the point (smallest z, then latest).
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance) {
			RaycastHit2D hit = new RaycastHit2D();
			if (direction.sqrMagnitude < 1e-12f) {
				hit.collider = OverlapPoint(origin);
				hit.point = origin;
				return hit;
			}
			Vector2 d = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Collider2D c in All()) {
				float t = Enter(c.bounds, origin, d);
				if (t < 0f || t > distance || t > best) continue;
				if (t == best && !Above(c, hit.collider)) continue;
				best = t;
				hit.collider = c;
			}
			if (hit.collider != null) { hit.distance = best; hit.point = origin + d * best; }
			return hit;
		}

		public static Collider2D OverlapPoint (Vector2 point) {
			Collider2D top = null;
			foreach (Collider2D c in All()) if (c.Contains(point) && (top == null || Above(c, top))) top = c;
			return top;
		}

		static bool Above (Collider2D c, Collider2D top) {
			if (top == null) return true;
			float zc = c.transform.position.z, zt = top.transform.position.z;
			return zc < zt || (zc == zt && c.id > top.id);
		}

		// Distance along the ray to the box, or -1.
		static float Enter (Bounds b, Vector2 o, Vector2 d) {
			Vector3 lo = b.min, hi = b.max;
			double t0 = 0, t1 = double.PositiveInfinity;
			float[] os = { o.x, o.y }, ds = { d.x, d.y }, los = { lo.x, lo.y }, his = { hi.x, hi.y };
			for (int i = 0; i < 2; i++) {
				if (Math.Abs(ds[i]) < 1e-12) {
					if (os[i] < los[i] || os[i] > his[i]) return -1f;
					continue;
				}
				double a = (los[i] - os[i]) / ds[i], c = (his[i] - os[i]) / ds[i];
				t0 = Math.Max(t0, Math.Min(a, c));
				t1 = Math.Min(t1, Math.Max(a, c));
			}
			return t0 <= t1 ? (float)t0 : -1f;
		}
	}

	public enum JointLimitState2D { Inactive, LowerLimit, UpperLimit, EqualLimits }

	public struct JointMotor2D { public float motorSpeed, maxMotorTorque; }
	public struct JointTranslationLimits2D { public float min, max; }

	// Joints keep plain state; limitState is settable so the host can play the motion.
	public class Joint2D : Behaviour { public Rigidbody2D connectedBody; }
	public class AnchoredJoint2D : Joint2D { public Vector2 anchor; }
	public class SliderJoint2D : AnchoredJoint2D {
		public bool useMotor;
		public JointMotor2D motor;
		public JointTranslationLimits2D limits;
		public JointLimitState2D limitState;
	}
	public class WheelJoint2D : AnchoredJoint2D {
		public bool useMotor;
		public JointMotor2D motor;
	}
}
