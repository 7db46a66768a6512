// Stand-in for the engine's player loop and scene management, driven by the host through the static class Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD;
		public static float deltaTime { get; internal set; } = 0.02f;
		/// <summary>
		/// Fixed at 0.02 s and read-only here, while Unity's fixedDeltaTime defaults to 0.02 but
		/// can be set by scripts.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.Step_; } }
		public static float time { get { return (float)timeD; } }
		public static float timeScale = 1f;
	}

	public static class Engine
	{
		internal const float Step_ = 0.02f;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static string[] layerNames = NewLayerNames ();
		static int building;
		static double fixedAcc;
		static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static Dictionary<string, Object> resources = new Dictionary<string, Object> ();
		static string pendingLoad;

		// Raised first by Reset so plug-ins clear their static state.
		public static event Action Resetting;

		// Name of the last loaded scene.
		public static string ActiveScene { get; private set; }

		// Every GameObject of the scene (active or not, DontDestroyOnLoad ones too, not assets), in creation order.
		public static GameObject[] SceneObjects
		{
			get { return objects.FindAll (g => !g.asset && !g.destroyed).ToArray (); }
		}

		static string[] NewLayerNames ()
		{
			string[] n = new string[32];
			n[0] = "Default"; n[1] = "TransparentFX"; n[2] = "Ignore Raycast"; n[4] = "Water"; n[5] = "UI";
			return n;
		}

		// ---- host API ----

		public static void Reset ()
		{
			if (Resetting != null) Resetting ();
			foreach (GameObject g in objects.ToArray ()) {
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear ();
			destroyQueue.Clear ();
			scenes.Clear ();
			resources.Clear ();
			layerNames = NewLayerNames ();
			Coroutines.Clear ();
			Physics.Clear ();
			Input.Clear ();
			PlayerPrefs.DeleteAll ();
			Social.Active = null;
			Random.Reset ();
			pendingLoad = null;
			ActiveScene = null;
			building = 0;
			fixedAcc = 0;
			Time.timeD = 0;
			Time.timeScale = 1f;
			Time.deltaTime = Step_;
		}

		// Runs builder code; Awake/OnEnable of what it creates wait until it returns (as a scene file's fields are set first).
		public static void Build (Action builder)
		{
			building++;
			try {
				builder ();
			} finally {
				building--;
				if (building == 0) FlushAwake ();
			}
		}

		public static void RegisterScene (string name, Action builder) { scenes[name] = builder; }

		// Loads the scene now: destroys all but DontDestroyOnLoad objects and assets, then runs its builder inside Build.
		public static void LoadScene (string name)
		{
			pendingLoad = null;
			ActiveScene = name;
			// Objects made by OnDestroy handlers during the unload go too (a few passes).
			for (int pass = 0; pass < 3; pass++) {
				bool any = false;
				foreach (GameObject g in objects.ToArray ())
					if (!g.destroyed && !g.asset && g.transform.parent == null && !g.dontDestroy) { DestroyGameObject (g); any = true; }
				if (!any) break;
			}
			destroyQueue.RemoveAll (e => !e.Key);
			Action builder;
			if (scenes.TryGetValue (name, out builder)) Build (builder);
			else Console.Out.WriteLine ("Scene '" + name + "' is not registered: loading an empty scene");
		}

		internal static void RequestLoad (string name) { pendingLoad = name; }

		public static void MarkAsset (GameObject go)
		{
			foreach (GameObject g in Subtree (go)) g.asset = true;
			Physics.DropDead ();
			Coroutines.StopDead ();
		}

		public static void RegisterResource (string path, Object asset) { resources[path] = asset; }

		internal static Object LoadResource (string path, Type type)
		{
			Object o;
			if (path == null || !resources.TryGetValue (path, out o)) return null;
			return type == null || type.IsInstanceOfType (o) ? o : null;
		}

		public static void SetLayer (int index, string name) { layerNames[index] = name; }

		public static void KeyDown (KeyCode k) { Input.Press (k); }

		public static void KeyUp (KeyCode k) { Input.Release (k); }

		public static void LoadPrefs (string path) { PlayerPrefs.Load (path); }

		public static void SavePrefs (string path) { PlayerPrefs.SaveTo (path); }

		public static void Run (float seconds)
		{
			int n = (int)Math.Round (seconds / Step_);
			for (int i = 0; i < n; i++) Step ();
		}

		// One frame: Starts, FixedUpdate and physics, Update, coroutines, LateUpdate, destroys, a pending scene load.
		public static void Step ()
		{
			// Every frame advances game time by exactly 0.02 s times timeScale, with no real clock
			// behind it; in Unity deltaTime follows the measured length of each frame.
			Time.deltaTime = Step_ * Time.timeScale;
			Time.timeD += Time.deltaTime;
			Input.BeginFrame ();
			RunStarts ();
			fixedAcc += Step_ * Time.timeScale;
			while (fixedAcc >= Step_ - 1e-7) {
				fixedAcc -= Step_;
				Time.deltaTime = Step_;
				CallAll ("FixedUpdate");
				Physics.Step (Step_);
				Coroutines.Tick (true);
			}
			Time.deltaTime = Step_ * Time.timeScale;
			RunStarts ();
			CallAll ("Update");
			Coroutines.Tick (false);
			CallAll ("LateUpdate");
			EndOfFrame ();
		}

		// ---- internals ----

		internal static void Register (GameObject go) { objects.Add (go); }

		static void RunStarts ()
		{
			foreach (GameObject g in objects.ToArray ()) {
				if (!g.Live) continue;
				foreach (Component c in g.components.ToArray ()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.started || !mb.awoken || !mb.enabled || mb.destroyed || !g.Live) continue;
					mb.started = true;
					Messages.Call (mb, "Start", null, false);
				}
			}
		}

		static void CallAll (string message)
		{
			foreach (GameObject g in objects.ToArray ()) {
				if (!g.Live) continue;
				foreach (Component c in g.components.ToArray ()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || !mb.started || !mb.enabled || mb.destroyed || !g.Live) continue;
					Messages.Call (mb, message, null, false);
				}
			}
		}

		static void EndOfFrame ()
		{
			List<KeyValuePair<Object, double>> due = new List<KeyValuePair<Object, double>> ();
			List<KeyValuePair<Object, double>> keep = new List<KeyValuePair<Object, double>> ();
			foreach (KeyValuePair<Object, double> e in destroyQueue)
				(e.Value < 0 || Time.timeD >= e.Value - 1e-6 ? due : keep).Add (e);
			destroyQueue = keep;
			foreach (KeyValuePair<Object, double> e in due) DestroyNow (e.Key);
			if (pendingLoad != null) LoadScene (pendingLoad);
		}

		static void FlushAwake ()
		{
			foreach (GameObject g in objects.ToArray ()) {
				if (!g.Live) continue;
				foreach (Component c in g.components.ToArray ()) {
					Behaviour b = c as Behaviour;
					if (b != null && !b.awoken && !b.destroyed && g.Live) Awaken (b);
				}
			}
		}

		static void Awaken (Behaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			if (b is MonoBehaviour) Messages.Call (b, "Awake", null, false);
			if (b.enabled && !b.destroyed && b.go.Live) Messages.Call (b, "OnEnable", null, false);
		}

		internal static Component AddComponent (GameObject go, Type type)
		{
			if (type == typeof(Transform)) return go.transform;
			foreach (RequireComponent rc in type.GetCustomAttributes (typeof(RequireComponent), true))
				if (rc.m_Type0 != null && go.GetComponent (rc.m_Type0) == null) AddComponent (go, rc.m_Type0);
			Component c = (Component)Activator.CreateInstance (type, true);
			c.go = go;
			go.components.Add (c);
			Behaviour b = c as Behaviour;
			if (b != null && building == 0 && go.Live) Awaken (b);
			return c;
		}

		internal static List<GameObject> Subtree (GameObject go)
		{
			List<GameObject> res = new List<GameObject> ();
			AddSubtree (go.transform, res);
			return res;
		}

		static void AddSubtree (Transform t, List<GameObject> res)
		{
			res.Add (t.go);
			foreach (Transform c in t.children) AddSubtree (c, res);
		}

		internal static bool[] LiveStates (List<GameObject> list)
		{
			bool[] res = new bool[list.Count];
			for (int i = 0; i < list.Count; i++) res[i] = list[i].Live;
			return res;
		}

		internal static void SetActive (GameObject go, bool value)
		{
			if (go.activeSelfFlag == value || go.destroyed) return;
			List<GameObject> list = Subtree (go);
			bool[] before = LiveStates (list);
			go.activeSelfFlag = value;
			ActivationChanged (list, before);
		}

		// Raises Awake/OnEnable on what became live and OnDisable on what stopped being live.
		internal static void ActivationChanged (List<GameObject> list, bool[] before)
		{
			bool anyOff = false;
			for (int i = 0; i < list.Count; i++) {
				GameObject g = list[i];
				bool now = g.Live;
				if (now == before[i]) continue;
				if (!now) anyOff = true;
				foreach (Component c in g.components.ToArray ()) {
					Behaviour b = c as Behaviour;
					if (b == null || b.destroyed || g.Live != now) continue;
					if (now) {
						if (!b.awoken) { if (building == 0) Awaken (b); }
						else if (b.enabled) Messages.Call (b, "OnEnable", null, false);
					} else if (b.awoken && b.enabled) Messages.Call (b, "OnDisable", null, false);
				}
			}
			if (anyOff) {
				Coroutines.StopDead ();
				Physics.DropDead ();
			}
		}

		internal static void EnabledChanged (Behaviour b)
		{
			if (b.destroyed || b.go == null) return;
			if (b is Collider2D && !b.enabled) Physics.DropDead ();
			if (!b.go.Live) return;
			if (!b.awoken) { if (building == 0) Awaken (b); return; }
			Messages.Call (b, b.enabled ? "OnEnable" : "OnDisable", null, false);
		}

		internal static void ScheduleDestroy (Object obj, float t)
		{
			destroyQueue.Add (new KeyValuePair<Object, double> (obj, t > 0 ? Time.timeD + t : -1));
		}

		internal static void DestroyNow (Object obj)
		{
			if (!obj) return;
			if (obj is GameObject) DestroyGameObject ((GameObject)obj);
			else if (obj is Transform) Console.Out.WriteLine ("Destroying the transform component is not allowed: " + obj.name);
			else if (obj is Component) DestroyComponent ((Component)obj);
			else obj.destroyed = true;
		}

		static void DestroyComponent (Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.awoken) {
				if (b.enabled && c.go.Live) Messages.Call (b, "OnDisable", null, false);
				if (b is MonoBehaviour) Messages.Call (b, "OnDestroy", null, false);
			}
			c.go.components.RemoveAll (x => ReferenceEquals (x, c));
			c.destroyed = true;
			Coroutines.StopDead ();
			Physics.DropDead ();
		}

		static void DestroyGameObject (GameObject go)
		{
			if (go.dying || go.destroyed) return;
			List<GameObject> list = Subtree (go);
			foreach (GameObject g in list) g.dying = true;
			bool[] live = LiveStates (list);
			for (int i = 0; i < list.Count; i++)
				foreach (Component c in list[i].components.ToArray ()) {
					Behaviour b = c as Behaviour;
					if (b != null && b.awoken && b.enabled && live[i] && !b.destroyed) Messages.Call (b, "OnDisable", null, false);
				}
			foreach (GameObject g in list)
				foreach (Component c in g.components.ToArray ())
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) Messages.Call (c, "OnDestroy", null, false);
			Transform p = go.transform.parent;
			if (p != null) {
				p.children.RemoveAll (x => ReferenceEquals (x, go.transform));
				go.transform.parentT = null;
			}
			HashSet<GameObject> dead = new HashSet<GameObject> (list, ReferenceEqualityComparer.Instance);
			objects.RemoveAll (x => dead.Contains (x));
			foreach (GameObject g in list) {
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			Coroutines.StopDead ();
			Physics.DropDead ();
		}

		internal static Object[] FindAll (Type type, bool firstOnly)
		{
			List<Object> res = new List<Object> ();
			foreach (GameObject g in objects) {
				if (!g.Live) continue;
				if (type.IsInstanceOfType (g)) res.Add (g);
				else foreach (Component c in g.components)
					if (type.IsInstanceOfType (c)) res.Add (c);
				if (firstOnly && res.Count > 0) break;
			}
			return res.ToArray ();
		}

		internal static GameObject FindByName (string name)
		{
			if (name.Contains ("/")) {
				string path = name.TrimStart ('/');
				int slash = path.IndexOf ('/');
				string first = slash < 0 ? path : path.Substring (0, slash);
				foreach (GameObject g in objects) {
					if (!g.Live || g.transform.parent != null || g.name != first) continue;
					if (slash < 0) return g;
					Transform t = g.transform.Find (path.Substring (slash + 1));
					if (t != null && t.go.Live) return t.go;
				}
				return null;
			}
			foreach (GameObject g in objects)
				if (g.Live && g.name == name) return g;
			return null;
		}

		internal static void BeginHold () { building++; }

		internal static void EndHold ()
		{
			building--;
			if (building == 0) FlushAwake ();
		}
	}
}
