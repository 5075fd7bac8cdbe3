// Part of the Unity engine stand-in: Engine, the host's handle on scenes, frames, messages and input (not a Unity type).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine {

	public static class Engine {
		public static Dictionary<string, Action> Scenes { get; } = new Dictionary<string, Action>();
		public static TextWriter Output { get; set; } = Console.Out;
		public static bool Quitted { get; internal set; }
		public static Dictionary<string, Object> ResourceOverrides { get; } = new Dictionary<string, Object>();
		// Exceptions thrown by scripts, one line each (they are also written to Console.Error).
		public static List<string> Errors { get; } = new List<string>();
		// The device the game runs on, as Application.platform reports it.
		public static RuntimePlatform Platform { get; set; } = RuntimePlatform.Android;
		public static string PlayerPrefsPath { get { return PlayerPrefs.path; } set { PlayerPrefs.SetPath(value); } }

		internal static List<GameObject> objects = new List<GameObject>();	// the scene, in creation order
		static List<GameObject> built;		// made by the running scene builder
		static int building;
		static string pendingLoad;
		internal static string loadedLevelName = "";
		static List<Object> doomed = new List<Object>();
		static List<Delayed> invokes = new List<Delayed>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		class Delayed { public MonoBehaviour owner; public string method; public double due; }
		class Routine { public MonoBehaviour owner; public IEnumerator e; public double wake; public int frame; public bool done; }

		public static void Report (string line) { Output.WriteLine(line); }

		// ---- scenes and frames ----

		public static void LoadFirst (string scene) {
			Load(scene);
			ProcessDestroys();
		}

		internal static void LoadLevel (string scene) { pendingLoad = scene; }

		public static void Step () {
			Time.frameCount++;
			if (pendingLoad != null) {
				string n = pendingLoad;
				pendingLoad = null;
				Load(n);
			}
			Input.NextFrame();
			// The pointer events of this frame, as the EventSystem sends them.
			List<Action> events = new List<Action>(pointerEvents);
			pointerEvents.Clear();
			foreach (Action e in events) e();
			Time.Advance();
			StartPass();
			// Unity runs FixedUpdate zero or more times per frame at its fixed step. This stub
			// runs it exactly once per frame while timeScale is above zero, with deltaTime swapped
			// to fixedDeltaTime for that pass.
			if (Time.timeScale > 0f) {
				float dt = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Pass("FixedUpdate");
				Time.deltaTime = dt;
				Physics2D.Contacts();
			}
			MouseDown();
			Pass("Update");
			InvokePass();
			RoutinePass();
			Pass("LateUpdate");
			ProcessDestroys();
		}

		public static void Wait (float seconds) {
			int n = (int)Math.Ceiling(seconds / 0.02 - 1e-6);
			for (int i = 0; i < n && !Quitted; i++) Step();
		}

		public static void Pause (bool paused) {
			foreach (MonoBehaviour mb in Behaviours()) if (mb.awoken && Live(mb)) Send(mb, "OnApplicationPause", paused, true);
		}

		public static void Reset () {
			foreach (GameObject g in objects) {
				foreach (Component c in g.components) c.destroyed = true;
				g.destroyed = true;
			}
			objects.Clear();
			built = null;
			building = 0;
			pendingLoad = null;
			loadedLevelName = "";
			doomed.Clear();
			invokes.Clear();
			routines.Clear();
			Physics2D.contacts.Clear();
			Input.Reset();
			pointerEvents.Clear();
			Time.Reset();
			Quitted = false;
			PlayerPrefs.Reset();
			ResourceOverrides.Clear();
			Resources.cache.Clear();
			Social.Active = Social.local;
			AudioListener.volume = 1f;
			Random.Reseed();
			EventSystem.fallback = null;
			Errors.Clear();
		}

		static void Load (string name) {
			Action build;
			if (!Scenes.TryGetValue(name, out build)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded: no scene builder.");
				return;
			}
			List<GameObject> old = new List<GameObject>();
			foreach (GameObject g in objects) if (g.tf.par == null && !g.ddol) old.Add(g);
			DestroyNow(old);
			loadedLevelName = name;
			Time.levelLoad = Time.now;
			Report("scene: " + name);
			built = new List<GameObject>();
			building++;
			try { build(); } catch (Exception e) { Fail("scene " + name, e); } finally { building--; }
			List<GameObject> made = built;
			built = null;
			foreach (GameObject g in made) {
				if (g.destroyed || !g.inScene || !g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray()) AwakeComponent(c);
			}
			int index = new List<string>(Scenes.Keys).IndexOf(name);
			foreach (MonoBehaviour mb in Behaviours()) if (mb.awoken && Live(mb)) Send(mb, "OnLevelWasLoaded", index, true);
		}

		// ---- the scene's objects ----

		public static IEnumerable<GameObject> SceneObjects {
			get {
				List<GameObject> r = new List<GameObject>();
				foreach (GameObject g in objects) if (!g.destroyed) r.Add(g);
				return r;
			}
		}

		public static GameObject FindAny (string nameOrPath) { return Find(nameOrPath, false); }

		// Takes go and its children out of the scene: Instantiate makes live copies of it.
		public static GameObject Prefab (GameObject go) {
			foreach (GameObject g in Subtree(go)) {
				g.inScene = false;
				objects.Remove(g);
				if (built != null) built.Remove(g);
			}
			return go;
		}

		internal static void Register (GameObject g) {
			g.inScene = true;
			objects.Add(g);
			if (built != null) built.Add(g);
		}

		internal static GameObject Find (string path, bool activeOnly) {
			bool anchored = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject g in objects) {
				if (g.destroyed || (activeOnly && !g.activeInHierarchy)) continue;
				Transform t = g.tf;
				int i = parts.Length - 1;
				for (; i >= 0 && t != null && t.go.name == parts[i]; i--) t = t.par;
				if (i < 0 && (!anchored || t == null)) return g;
			}
			return null;
		}

		internal static List<GameObject> Subtree (GameObject root) {
			List<GameObject> r = new List<GameObject>();
			r.Add(root);
			for (int i = 0; i < r.Count; i++) foreach (Transform k in r[i].tf.kids) r.Add(k.go);
			return r;
		}

		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> r = new List<MonoBehaviour>();
			foreach (GameObject g in objects) {
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.components) if (c is MonoBehaviour) r.Add((MonoBehaviour)c);
			}
			return r;
		}

		// Alive, in the scene, active and not about to be destroyed.
		static bool Live (Component c) {
			if (c.destroyed || c.pendingDestroy || !c.go.inScene || !c.go.activeInHierarchy) return false;
			for (Transform t = c.go.tf; t != null; t = t.par) if (t.go.pendingDestroy) return false;
			return true;
		}

		// ---- lifecycle ----

		internal static void ActiveChanged (GameObject g, bool wasActive) {
			bool now = g.activeInHierarchy;
			if (!wasActive && now) {
				if (building > 0 || !g.inScene) return;
				foreach (GameObject s in Subtree(g)) {
					if (!s.activeInHierarchy) continue;
					foreach (Component c in s.components.ToArray()) AwakeComponent(c);
				}
			} else if (wasActive && !now) {
				// Unlike Unity, deactivating sends no OnDisable here. Only enableSent is cleared,
				// so OnEnable is sent again on reactivation.
				foreach (GameObject s in Subtree(g))
					foreach (Component c in s.components) if (c is MonoBehaviour) ((MonoBehaviour)c).enableSent = false;
				foreach (Routine r in routines) if (!r.owner.go.activeInHierarchy) r.done = true;
			}
		}

		internal static void EnabledChanged (MonoBehaviour mb) {
			// Disabling a behaviour sends no OnDisable here, unlike Unity.
			if (!mb.enabled) mb.enableSent = false;
			else if (mb.awoken) AwakeComponent(mb);
		}

		internal static void ComponentAdded (Component c) { AwakeComponent(c); }

		// Awake once, then OnEnable, for a component of an active scene object.
		static void AwakeComponent (Component c) {
			if (building > 0 || c.destroyed || !c.go.inScene || !c.go.activeInHierarchy) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				if (!mb.awoken) {
					mb.awoken = true;
					Send(mb, "Awake", null, false);
				}
				if (mb.enabled && !mb.enableSent && !mb.destroyed && mb.go.activeInHierarchy) {
					mb.enableSent = true;
					Send(mb, "OnEnable", null, false);
				}
			} else if (c is ParticleSystem) ((ParticleSystem)c).Awoken();
		}

		static void StartPass () {
			foreach (MonoBehaviour mb in Behaviours()) {
				if (!mb.awoken || mb.started || !mb.enabled || !Live(mb)) continue;
				mb.started = true;
				MethodInfo m = FindMethod(mb.GetType(), "Start");
				if (m == null) continue;
				IEnumerator e = Call(mb, m, null, false) as IEnumerator;
				if (e != null) StartRoutine(mb, e);
			}
		}

		static void Pass (string message) {
			foreach (MonoBehaviour mb in Behaviours()) {
				if (mb.started && mb.enabled && Live(mb)) Send(mb, message, null, false);
			}
		}

		// OnMouseDown to the top collider under the pointer when it goes down.
		static void MouseDown () {
			Camera cam = Camera.main;
			if (!Input.GetMouseButtonDown(0) || cam == null) return;
			Collider2D hit = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(Input.mousePosition));
			if (hit == null) return;
			foreach (Component c in hit.go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.enabled && mb.awoken && Live(mb)) Send(mb, "OnMouseDown", null, false);
			}
		}

		// ---- destroy ----

		internal static void Destroy (Object obj) {
			if (!Object.Alive(obj) || obj.pendingDestroy) return;
			obj.pendingDestroy = true;
			doomed.Add(obj);
		}

		static void ProcessDestroys () {
			for (int guard = 0; doomed.Count > 0 && guard < 100; guard++) {
				Object[] list = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in list) {
					if (o.destroyed) continue;
					if (o is GameObject) DestroyNow(new List<GameObject> { (GameObject)o });
					else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
					else {
						Component c = (Component)o;
						MonoBehaviour mb = c as MonoBehaviour;
						// As in DestroyNow, no OnDisable comes before OnDestroy, whereas Unity
						// sends OnDisable first to an enabled behaviour.
						if (mb != null && mb.awoken) Send(mb, "OnDestroy", null, false);
						c.destroyed = true;
						c.go.components.Remove(c);
					}
				}
			}
		}

		// Sends OnDestroy, then removes the objects and their children.
		static void DestroyNow (List<GameObject> roots) {
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject r in roots) if (!r.destroyed) all.AddRange(Subtree(r));
			// Unity sends OnDisable before OnDestroy to enabled behaviours, but this stub sends
			// only OnDestroy.
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.awoken && !mb.destroyed) Send(mb, "OnDestroy", null, false);
				}
			foreach (GameObject r in roots) if (r.tf.par != null) r.tf.par.kids.Remove(r.tf);
			foreach (GameObject g in all) {
				foreach (Component c in g.components) c.destroyed = true;
				g.destroyed = true;
			}
			objects.RemoveAll(g => g.destroyed);
		}

		// ---- messages ----

		// The most-derived declaration of a method by name, private ones too.
		internal static MethodInfo FindMethod (Type type, string name) {
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type k = type; found == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType) {
				foreach (MethodInfo m in k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (m.Name == name && !m.IsGenericMethodDefinition) { found = m; break; }
				}
			}
			methods[(type, name)] = found;
			return found;
		}

		internal static bool Send (MonoBehaviour mb, string name, object arg, bool hasArg) {
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return false;
			Call(mb, m, arg, hasArg);
			return true;
		}

		internal static object Call (object target, MethodInfo m, object arg, bool hasArg) {
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++) {
				Type t = ps[i].ParameterType;
				if (i == 0 && hasArg) {
					args[0] = arg;
					if (arg != null && !t.IsInstanceOfType(arg) && arg is IConvertible && t.IsPrimitive) args[0] = Convert.ChangeType(arg, t);
				} else if (ps[i].HasDefaultValue) args[i] = ps[i].DefaultValue;
				else args[i] = t.IsValueType ? Activator.CreateInstance(t) : null;
			}
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Fail(target.GetType().Name + "." + m.Name, e.InnerException);
			} catch (ArgumentException e) {
				Fail(target.GetType().Name + "." + m.Name, e);
			}
			return null;
		}

		internal static void Fail (string where, Exception e) {
			string line = where + ": " + e.GetType().Name + ": " + e.Message;
			Errors.Add(line);
			Console.Error.WriteLine(line + "\n" + e.StackTrace);
		}

		// ---- Invoke and coroutines (scaled time) ----

		internal static void AddInvoke (MonoBehaviour mb, string method, float time) {
			invokes.Add(new Delayed { owner = mb, method = method, due = Time.now + time });
		}

		static void InvokePass () {
			foreach (Delayed d in invokes.ToArray()) {
				if (!Object.Alive(d.owner)) { invokes.Remove(d); continue; }
				if (Time.now + 1e-6 < d.due) continue;
				invokes.Remove(d);
				MethodInfo m = FindMethod(d.owner.GetType(), d.method);
				if (m == null) Debug.LogError("Trying to Invoke method: " + d.owner.GetType().Name + "." + d.method + " couldn't be called.");
				else Call(d.owner, m, null, false);
			}
		}

		internal static Coroutine StartRoutine (MonoBehaviour mb, IEnumerator e) {
			if (e == null) return null;
			if (!mb.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = mb, e = e };
			Advance(r);
			if (!r.done) routines.Add(r);
			return new Coroutine();
		}

		static void Advance (Routine r) {
			bool more = false;
			try { more = r.e.MoveNext(); } catch (Exception ex) { Fail(r.owner.GetType().Name + " coroutine", ex); }
			if (!more) { r.done = true; return; }
			WaitForSeconds w = r.e.Current as WaitForSeconds;
			r.frame = Time.frameCount;
			// Unity waits for a yielded coroutine or nested IEnumerator to finish. Here only
			// WaitForSeconds sets a wake time, and every other yielded value, null included,
			// resumes the routine in the next frame.
			r.wake = w != null ? Time.now + w.seconds : -1;
		}

		static void RoutinePass () {
			foreach (Routine r in routines.ToArray()) {
				if (r.done) continue;
				if (!Object.Alive(r.owner) || !r.owner.go.activeInHierarchy) { r.done = true; continue; }
				if (Time.frameCount <= r.frame || Time.now + 1e-6 < r.wake) continue;
				Advance(r);
			}
			routines.RemoveAll(r => r.done);
		}

		// ---- input set by the host ----

		public static void SetPointer (Vector2 screenPos, bool pressed) {
			Input.hostPos = screenPos;
			Input.hostPressed = pressed;
		}
		static List<Action> pointerEvents = new List<Action>();
		public static void PressKey (KeyCode key) { Input.pendingKeys.Add(key); }

		// ---- UI pointer events ----

		// Pointer down on go; the event is sent in the next frame, the one that sees the press.
		public static void PointerDown (GameObject go) {
			SetPointer(ScreenPoint(go), true);
			PointerEventData ev = new PointerEventData(EventSystem.current) { position = Input.hostPos };
			pointerEvents.Add(() => Execute<IPointerDownHandler>(go, h => h.OnPointerDown(ev)));
		}

		// Pointer up, then the click (Button.onClick when interactable), in the next frame.
		public static void PointerUp (GameObject go) {
			SetPointer(Input.hostPos, false);
			PointerEventData ev = new PointerEventData(EventSystem.current) { position = Input.hostPos };
			pointerEvents.Add(() => {
				Execute<IPointerUpHandler>(go, h => h.OnPointerUp(ev));
				Execute<IPointerClickHandler>(go, h => h.OnPointerClick(ev));
			});
		}

		static Vector2 ScreenPoint (GameObject go) {
			if (go.tf is RectTransform || Camera.main == null) return go.tf.position;
			return Camera.main.WorldToScreenPoint(go.tf.position);
		}

		// Like Unity's ExecuteEvents: the first object up the hierarchy with a handler gets the event.
		static void Execute<T> (GameObject go, Action<T> call) where T : class {
			if (!Object.Alive(go) || !go.activeInHierarchy) return;
			for (Transform t = go.tf; t != null; t = t.par) {
				List<T> hs = new List<T>();
				foreach (Component c in t.go.components) {
					Behaviour b = c as Behaviour;
					if (c is T && !c.destroyed && (b == null || b.isActiveAndEnabled)) hs.Add(c as T);
				}
				if (hs.Count == 0) continue;
				foreach (T h in hs) {
					try { call(h); } catch (Exception e) { Fail(h.GetType().Name + " pointer event", e); }
				}
				return;
			}
		}
	}
}
