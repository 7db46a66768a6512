// Stand-in for the engine's GameObject: components, active state, tag, layer, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool activeSelfFlag = true;
		internal bool asset;
		internal bool dontDestroy;
		internal bool dying;
		Transform trans;
		public int layer;
		/// <summary>
		/// Any string can be stored as the tag and any int as the layer here, while Unity throws
		/// for a tag not defined in the project's tag list and rejects layers outside 0 to 31.
		/// </summary>
		public string tag = Tags.UNTAGGED;

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name) : this (name, true) { }

		internal GameObject (string name, bool withTransform)
		{
			this.name = name;
			Engine.Register (this);
			if (withTransform) {
				trans = new Transform ();
				trans.go = this;
				components.Add (trans);
			}
		}

		public Transform transform { get { return trans; } }

		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get {
				Transform t = trans;
				while (t != null) {
					if (!t.go.activeSelfFlag) return false;
					t = t.parent;
				}
				return true;
			}
		}

		// Active in the running scene: active in its hierarchy, not an asset, not destroyed.
		internal bool Live { get { return !destroyed && !asset && activeInHierarchy; } }

		public void SetActive (bool value) { Engine.SetActive (this, value); }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }

		public Component AddComponent (Type type) { return Engine.AddComponent (this, type); }

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c)) return c;
			return null;
		}

		public T GetComponentInChildren<T> (bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T> (includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive)
		{
			List<T> res = new List<T> ();
			CollectChildren (trans, includeInactive, res);
			return res.ToArray ();
		}

		static void CollectChildren<T> (Transform t, bool includeInactive, List<T> res)
		{
			if (!includeInactive && !t.go.activeInHierarchy) return;
			foreach (Component c in t.go.components)
				if (c is T) res.Add ((T)(object)c);
			foreach (Transform ch in t.children.ToArray ())
				CollectChildren (ch, includeInactive, res);
		}

		public T[] GetComponentsInParent<T> (bool includeInactive)
		{
			List<T> res = new List<T> ();
			for (Transform t = trans; t != null; t = t.parent) {
				if (!includeInactive && !t.go.activeInHierarchy) continue;
				foreach (Component c in t.go.components)
					if (c is T) res.Add ((T)(object)c);
			}
			return res.ToArray ();
		}

		public void SendMessage (string methodName) { Messages.SendMessage (this, methodName); }

		public static GameObject Find (string name) { return Engine.FindByName (name); }
	}
}
