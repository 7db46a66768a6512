// Stand-in for the engine's 2D physics: box colliders, rigidbodies, trigger/collision messages, Linecast, layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		public Rigidbody2D attachedRigidbody
		{
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody2D rb = t.go.GetComponent<Rigidbody2D> ();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal virtual Vector2 LocalSize { get { return Vector2.zero; } }

		// The axis-aligned box around the collider's local box placed by its transform.
		public Bounds bounds
		{
			get {
				Vector2 h = LocalSize * 0.5f;
				Transform t = transform;
				float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
				for (int i = 0; i < 4; i++) {
					Vector3 p = t.TransformPoint (new Vector3 (offset.x + (i % 2 == 0 ? -h.x : h.x), offset.y + (i < 2 ? -h.y : h.y), 0));
					minX = Math.Min (minX, p.x); maxX = Math.Max (maxX, p.x);
					minY = Math.Min (minY, p.y); maxY = Math.Max (maxY, p.y);
				}
				return new Bounds (new Vector3 ((minX + maxX) / 2, (minY + maxY) / 2, t.position.z), new Vector3 (maxX - minX, maxY - minY, 0));
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override Vector2 LocalSize { get { return size; } }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public float mass = 1f;
		public bool isKinematic;
		internal Vector2 force;
		internal float torque;

		// Applied over the next physics step (mass taken into account).
		public void AddForce (Vector2 f) { force += f; }

		public void AddTorque (float t) { torque += t; }
	}

	public class Collision2D
	{
		public Collider2D collider;

		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }

		public static implicit operator bool (RaycastHit2D hit) { return hit.collider != null; }
	}

	public struct LayerMask
	{
		int mask;

		public static implicit operator int (LayerMask m) { return m.mask; }

		public static implicit operator LayerMask (int i) { LayerMask m = new LayerMask (); m.mask = i; return m; }

		public static int NameToLayer (string layerName)
		{
			for (int i = 0; i < 32; i++)
				if (Engine.layerNames[i] != null && Engine.layerNames[i] == layerName) return i;
			return -1;
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2 (0f, -9.81f);

		// First collider (by distance from start) crossed by the segment whose layer is in the mask; triggers count.
		public static RaycastHit2D Linecast (Vector2 start, Vector2 end, int layerMask = -1)
		{
			RaycastHit2D best = new RaycastHit2D ();
			float bestT = float.MaxValue;
			Vector2 d = end - start;
			foreach (Collider2D c in Physics.LiveColliders ()) {
				// The default mask of -1 takes in every layer, Ignore Raycast too, while Unity's
				// default mask for Linecast leaves that layer out.
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float t0 = 0f, t1 = 1f;
				if (!Slab (start.x, d.x, b.min.x, b.max.x, ref t0, ref t1)) continue;
				if (!Slab (start.y, d.y, b.min.y, b.max.y, ref t0, ref t1)) continue;
				if (t0 < bestT) {
					bestT = t0;
					best.collider = c;
				}
			}
			return best;
		}

		static bool Slab (float s, float d, float min, float max, ref float t0, ref float t1)
		{
			if (Math.Abs (d) < 1e-9f) return s >= min && s <= max;
			float a = (min - s) / d, b = (max - s) / d;
			if (a > b) { float tmp = a; a = b; b = tmp; }
			if (a > t0) t0 = a;
			if (b < t1) t1 = b;
			return t0 <= t1;
		}

		// Live colliders (triggers included) whose box overlaps the given box; angle ignored.
		public static Collider2D[] OverlapBoxAll (Vector2 point, Vector2 size, float angle)
		{
			List<Collider2D> res = new List<Collider2D> ();
			Vector2 h = size * 0.5f;
			foreach (Collider2D c in Physics.LiveColliders ()) {
				Bounds b = c.bounds;
				// No layer mask is taken here, so every live collider is tested, while Unity's
				// default mask for this call leaves out the Ignore Raycast layer.
				if (b.min.x < point.x + h.x && b.max.x > point.x - h.x && b.min.y < point.y + h.y && b.max.y > point.y - h.y)
					res.Add (c);
			}
			return res.ToArray ();
		}
	}
}
