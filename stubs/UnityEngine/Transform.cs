// Stand-in for the engine's Transform: parent/children, local and world position, rotation, scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// What the engine throws when a destroyed object is still used.
	public class MissingReferenceException : System.Exception
	{
		public MissingReferenceException (string message) : base (message) { }
	}

	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler (value); } }

		public Vector3 position
		{
			get {
				// Only position checks for destruction; other members of a destroyed Transform
				// keep working here, while Unity throws MissingReferenceException for any of them.
				if (destroyed)
					throw new MissingReferenceException ("The Transform of " + name + " has been destroyed");
				return parentT == null ? localPos : parentT.TransformPoint (localPos);
			}
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint (value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse (parentT.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }

		public Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale (parentT.lossyScale, localScl); } }

		public Transform parent
		{
			get { return parentT; }
			set { SetParent (value, true); }
		}

		public Transform root
		{
			get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; }
		}

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here rather than the
		/// UnityException that Unity raises.
		/// </summary>
		public Transform GetChild (int index) { return children[index]; }

		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		public void SetParent (Transform p, bool worldPositionStays)
		{
			if (p == parentT) return;
			for (Transform t = p; t != null; t = t.parentT)
				if (t == this) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scl = lossyScale;
			List<GameObject> list = Engine.Subtree (go);
			bool[] before = Engine.LiveStates (list);
			if (parentT != null) parentT.children.RemoveAll (x => ReferenceEquals (x, this));
			parentT = p;
			if (p != null) p.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				if (p == null) localScl = scl;
				else {
					Vector3 ps = p.lossyScale;
					localScl = new Vector3 (Div (scl.x, ps.x), Div (scl.y, ps.y), Div (scl.z, ps.z));
				}
			}
			Engine.ActivationChanged (list, before);
		}

		static float Div (float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 TransformPoint (Vector3 p)
		{
			Vector3 v = localPos + localRot * Vector3.Scale (localScl, p);
			return parentT == null ? v : parentT.TransformPoint (v);
		}

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 v = parentT == null ? p : parentT.InverseTransformPoint (p);
			v = Quaternion.Inverse (localRot) * (v - localPos);
			return new Vector3 (Div (v.x, localScl.x), Div (v.y, localScl.y), Div (v.z, localScl.z));
		}

		public void Translate (Vector3 translation) { position += rotation * translation; }

		public void Rotate (float x, float y, float z) { localRot = localRot * Quaternion.Euler (x, y, z); }

		public Transform Find (string n)
		{
			Transform cur = this;
			foreach (string part in n.Split ('/')) {
				Transform found = null;
				foreach (Transform c in cur.children)
					if (c.name == part) { found = c; break; }
				if (found == null) return null;
				cur = found;
			}
			return cur;
		}
	}
}
