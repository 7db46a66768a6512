// Stand-in for the engine's 2D physics step: rigidbody integration, box contacts, OnCollisionEnter2D and trigger enter/exit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Physics
	{
		// Overlapping collider pairs (at least one a trigger) and touching solid pairs of the last step.
		// Keyed by the two instance ids (an Object destroyed compares equal to null, so not by the objects).
		static Dictionary<long, (Collider2D, Collider2D)> triggerPairs = new Dictionary<long, (Collider2D, Collider2D)> ();
		static Dictionary<long, (Collider2D, Collider2D)> contacts = new Dictionary<long, (Collider2D, Collider2D)> ();

		static long Key (Collider2D a, Collider2D b) { return ((long)a.instanceId << 32) | (uint)b.instanceId; }

		internal static void Clear ()
		{
			triggerPairs.Clear ();
			contacts.Clear ();
		}

		internal static bool IsLive (Collider2D c) { return !c.destroyed && c.enabled && c.go != null && c.go.Live; }

		internal static List<Collider2D> LiveColliders ()
		{
			List<Collider2D> res = new List<Collider2D> ();
			foreach (GameObject g in Engine.objects) {
				if (!g.Live) continue;
				foreach (Component c in g.components) {
					Collider2D col = c as Collider2D;
					if (col != null && col.enabled) res.Add (col);
				}
			}
			return res;
		}

		// Colliders on one body, or an object and its own children, never touch each other.
		static bool SameBody (Collider2D a, Collider2D b)
		{
			if (a.go == b.go) return true;
			Rigidbody2D ra = a.attachedRigidbody;
			if (ra != null && ra == b.attachedRigidbody) return true;
			// A parent and its child never touch here, even when each has its own rigidbody; Unity
			// lets such colliders collide unless they are set to ignore each other.
			for (Transform t = a.transform.parent; t != null; t = t.parent) if (t == b.transform) return true;
			for (Transform t = b.transform.parent; t != null; t = t.parent) if (t == a.transform) return true;
			return false;
		}

		static bool Overlap (Box a, Box b, float skin = 0f)
		{
			return a.minX < b.maxX + skin && b.minX < a.maxX + skin && a.minY < b.maxY + skin && b.minY < a.maxY + skin;
		}

		// Sends OnTriggerExit2D for pairs whose collider went away (disabled, deactivated, destroyed).
		internal static void DropDead ()
		{
			List<long> gone = new List<long> ();
			foreach (var e in contacts)
				if (!IsLive (e.Value.Item1) || !IsLive (e.Value.Item2)) gone.Add (e.Key);
			foreach (long k in gone) contacts.Remove (k);
			gone.Clear ();
			foreach (var e in triggerPairs)
				if (!IsLive (e.Value.Item1) || !IsLive (e.Value.Item2)) gone.Add (e.Key);
			List<(Collider2D, Collider2D)> pairs = new List<(Collider2D, Collider2D)> ();
			foreach (long k in gone) {
				pairs.Add (triggerPairs[k]);
				triggerPairs.Remove (k);
			}
			foreach (var p in pairs) SendPair (p.Item1, p.Item2, "OnTriggerExit2D");
		}

		static void SendPair (Collider2D a, Collider2D b, string message)
		{
			SendTo (a, b, message);
			SendTo (b, a, message);
		}

		// The message goes to the collider's object and, when it differs, to its rigidbody's object.
		static void SendTo (Collider2D self, object arg, string message)
		{
			if (self.destroyed || self.go == null) return;
			Messages.Send (self.go, message, arg);
			Rigidbody2D rb = self.attachedRigidbody;
			if (rb != null && rb.go != self.go) Messages.Send (rb.go, message, arg);
		}

		// Per step: the live colliders, their boxes and bodies (boxes updated as bodies move).
		static List<Collider2D> cols;
		static Box[] boxes;

		struct Box
		{
			public float minX, minY, maxX, maxY;

			public Box (Bounds b) { minX = b.min.x; minY = b.min.y; maxX = b.max.x; maxY = b.max.y; }
		}
		static Rigidbody2D[] bodies;

		internal static void Step (float dt)
		{
			cols = LiveColliders ();
			boxes = new Box[cols.Count];
			bodies = new Rigidbody2D[cols.Count];
			for (int i = 0; i < cols.Count; i++) {
				boxes[i] = new Box (cols[i].bounds);
				bodies[i] = cols[i].attachedRigidbody;
			}
			Dictionary<long, (Collider2D, Collider2D)> newContacts = new Dictionary<long, (Collider2D, Collider2D)> ();
			foreach (GameObject g in Engine.objects.ToArray ()) {
				if (!g.Live) continue;
				Rigidbody2D rb = g.GetComponent<Rigidbody2D> ();
				if (rb != null && !rb.destroyed) Integrate (rb, dt, newContacts);
			}
			cols = null;
			List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)> ();
			foreach (var e in newContacts)
				if (!contacts.ContainsKey (e.Key)) entered.Add (e.Value);
			// Contacts that end are simply dropped: this stub never sends OnCollisionExit2D or
			// OnCollisionStay2D, both of which Unity sends.
			contacts = newContacts;
			foreach (var p in entered) {
				if (!IsLive (p.Item1) || !IsLive (p.Item2)) continue;
				SendTo (p.Item1, Collision (p.Item2), "OnCollisionEnter2D");
				SendTo (p.Item2, Collision (p.Item1), "OnCollisionEnter2D");
			}
			Triggers ();
		}

		static Collision2D Collision (Collider2D other)
		{
			Collision2D c = new Collision2D ();
			c.collider = other;
			return c;
		}

		static void Integrate (Rigidbody2D rb, float dt, Dictionary<long, (Collider2D, Collider2D)> newContacts)
		{
			Transform t = rb.transform;
			List<int> own = new List<int> (), mine = new List<int> ();
			for (int i = 0; i < cols.Count; i++)
				if (ReferenceEquals (bodies[i], rb)) {
					mine.Add (i);
					if (!cols[i].isTrigger) own.Add (i);
				}
			if (!rb.isKinematic) {
				float m = rb.mass > 0 ? rb.mass : 1f;
				rb.velocity += Physics2D.gravity * rb.gravityScale * dt + rb.force * (dt / m);
				rb.velocity *= 1f / (1f + rb.drag * dt);
				float inertia = 1f;
				if (own.Count > 0) {
					Box s = boxes[own[0]];
					float w = s.maxX - s.minX, h = s.maxY - s.minY;
					inertia = Math.Max (1e-3f, m * (w * w + h * h) / 12f);
				}
				rb.angularVelocity += rb.torque * dt / inertia * Mathf.Rad2Deg;
				rb.angularVelocity *= 1f / (1f + rb.angularDrag * dt);
			}
			rb.force = Vector2.zero;
			rb.torque = 0f;
			if (rb.angularVelocity != 0f) t.Rotate (0, 0, rb.angularVelocity * dt);
			Vector2 move = rb.velocity * dt;
			if (rb.isKinematic || own.Count == 0) {
				t.position += (Vector3)move;
			} else {
				foreach (int i in own) boxes[i] = new Box (cols[i].bounds);
				for (int axis = 0; axis < 2; axis++) {
					float d = axis == 0 ? move.x : move.y;
					if (d == 0f) continue;
					float allowed = Math.Abs (d);
					List<(Collider2D, Collider2D)> hits = new List<(Collider2D, Collider2D)> ();
					foreach (int i in own) {
						Box a = boxes[i];
						for (int j = 0; j < cols.Count; j++) {
							if (cols[j].isTrigger || ReferenceEquals (bodies[j], rb)) continue;
							Box b = boxes[j];
							float gap;
							if (axis == 0) {
								if (!(a.minY < b.maxY - 1e-4f && b.minY < a.maxY - 1e-4f)) continue;
								gap = d > 0 ? b.minX - a.maxX : a.minX - b.maxX;
							} else {
								if (!(a.minX < b.maxX - 1e-4f && b.minX < a.maxX - 1e-4f)) continue;
								gap = d > 0 ? b.minY - a.maxY : a.minY - b.maxY;
							}
							// A shallow overlap (the corners of a spinning box dipping into what it rests on) still touches;
							// a collider the box is already well inside does not stop it.
							float size = axis == 0 ? Math.Min (a.maxX - a.minX, b.maxX - b.minX) : Math.Min (a.maxY - a.minY, b.maxY - b.minY);
							if (gap < -size / 4 || gap > allowed || SameBody (cols[i], cols[j])) continue;
							gap = Math.Max (0f, gap);
							if (gap < allowed - 1e-6f) { hits.Clear (); allowed = gap; }
							hits.Add ((cols[i], cols[j]));
						}
					}
					float step = Math.Sign (d) * allowed;
					t.position += axis == 0 ? new Vector3 (step, 0, 0) : new Vector3 (0, step, 0);
					foreach (int i in own) boxes[i] = new Box (cols[i].bounds);
					if (hits.Count > 0) {
						Vector2 v = rb.velocity;
						// Hitting a solid only zeroes the velocity on that axis, with no friction
						// or bounce from physics materials as Unity applies them.
						if (axis == 0) v.x = 0; else v.y = 0;
						rb.velocity = v;
						foreach (var h in hits) newContacts[Key (h.Item1, h.Item2)] = h;
					}
				}
			}
			foreach (int i in mine) boxes[i] = new Box (cols[i].bounds);
		}

		// Boxes that touch within this contact skin count as overlapping for triggers.
		const float SKIN = 0.01f;

		static void Triggers ()
		{
			List<Collider2D> live = LiveColliders ();
			int n = live.Count;
			Box[] b = new Box[n];
			for (int i = 0; i < n; i++) b[i] = new Box (live[i].bounds);
			int[] order = new int[n];
			for (int i = 0; i < n; i++) order[i] = i;
			Array.Sort (order, (i, j) => b[i].minX.CompareTo (b[j].minX));
			Dictionary<long, (Collider2D, Collider2D)> now = new Dictionary<long, (Collider2D, Collider2D)> ();
			for (int oi = 0; oi < n; oi++) {
				int i = order[oi];
				for (int oj = oi + 1; oj < n; oj++) {
					int j = order[oj];
					if (b[j].minX >= b[i].maxX + SKIN) break;
					Collider2D ci = live[i], cj = live[j];
					// A trigger pair needs no rigidbody here, so two colliders without bodies
					// still raise trigger messages; Unity sends them only when at least one side
					// has a Rigidbody2D.
					if (!ci.isTrigger && !cj.isTrigger) continue;
					if (!Overlap (b[i], b[j], SKIN) || SameBody (ci, cj)) continue;
					if (ci.instanceId > cj.instanceId) { Collider2D tmp = ci; ci = cj; cj = tmp; }
					now[Key (ci, cj)] = (ci, cj);
				}
			}
			List<(Collider2D, Collider2D)> exits = new List<(Collider2D, Collider2D)> ();
			List<long> enters = new List<long> ();
			foreach (var e in triggerPairs) if (!now.ContainsKey (e.Key)) exits.Add (e.Value);
			foreach (var e in now) if (!triggerPairs.ContainsKey (e.Key)) enters.Add (e.Key);
			triggerPairs = now;
			foreach (var p in exits) SendPair (p.Item1, p.Item2, "OnTriggerExit2D");
			// Pairs that stay overlapping get no OnTriggerStay2D here, unlike Unity, which sends
			// it while the overlap lasts.
			foreach (long k in enters) {
				(Collider2D, Collider2D) p;
				if (!triggerPairs.TryGetValue (k, out p) || !IsLive (p.Item1) || !IsLive (p.Item2)) continue;
				SendPair (p.Item1, p.Item2, "OnTriggerEnter2D");
			}
		}
	}
}
