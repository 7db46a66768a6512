// Stand-in for the engine's Object: name, fake null after Destroy, Destroy/Instantiate/Find, DontDestroyOnLoad.
using System;

namespace UnityEngine
{
	public class Object
	{
		[SerializeField] string m_Name = "";
		internal bool destroyed;
		static int nextId;
		internal int instanceId = ++nextId;

		public string name
		{
			get { Component c = this as Component; return c != null && c.go != null ? c.go.name : m_Name; }
			set { Component c = this as Component; if (c != null && c.go != null) c.go.name = value; else m_Name = value; }
		}

		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public override bool Equals (object o) { return o is Object ob ? this == ob : (o == null && !this); }

		public override int GetHashCode () { return instanceId; }

		public override string ToString () { return name + " (" + GetType ().FullName + ")"; }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }

		public static void Destroy (Object obj, float t)
		{
			if (!obj) return;
			Engine.ScheduleDestroy (obj, t);
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null && obj is Component) go = ((Component)obj).gameObject;
			// A child object marks its root as kept across scene loads here; Unity applies
			// DontDestroyOnLoad only to root objects, or to components on them, and warns for
			// others.
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}

		public static Object Instantiate (Object original) { return Cloner.Instantiate (original, null, null); }

		public static T Instantiate<T> (T original) where T : Object { return (T)Cloner.Instantiate (original, null, null); }

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Instantiate (original, position, rotation); }

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof(T)); }

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			Object[] all = FindObjectsOfType (typeof(T));
			T[] res = new T[all.Length];
			for (int i = 0; i < all.Length; i++) res[i] = (T)all[i];
			return res;
		}

		public static Object FindObjectOfType (Type type)
		{
			Object[] all = Engine.FindAll (type, true);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType (Type type) { return Engine.FindAll (type, false); }
	}
}
