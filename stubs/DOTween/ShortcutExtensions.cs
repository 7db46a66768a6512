// Replacement for DOTween's Transform shortcuts: move, local move, scale, rotate, path, shake scale, local jump.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static readonly System.Random random = new System.Random ();

		public static Tweener DOMove (this Transform target, Vector3 endValue, float duration)
		{
			return Vector (new Tweener (), target, duration, () => target.position, v => target.position = v, endValue, -1);
		}

		public static Tweener DOMoveY (this Transform target, float endValue, float duration)
		{
			return Vector (new Tweener (), target, duration, () => target.position, v => target.position = v, new Vector3 (0, endValue, 0), 1);
		}

		public static Tweener DOLocalMove (this Transform target, Vector3 endValue, float duration)
		{
			return Vector (new Tweener (), target, duration, () => target.localPosition, v => target.localPosition = v, endValue, -1);
		}

		public static Tweener DOLocalMoveX (this Transform target, float endValue, float duration)
		{
			return Vector (new Tweener (), target, duration, () => target.localPosition, v => target.localPosition = v, new Vector3 (endValue, 0, 0), 0);
		}

		public static Tweener DOLocalMoveY (this Transform target, float endValue, float duration)
		{
			return Vector (new Tweener (), target, duration, () => target.localPosition, v => target.localPosition = v, new Vector3 (0, endValue, 0), 1);
		}

		public static Tweener DOScale (this Transform target, float endValue, float duration)
		{
			return Vector (new Tweener (), target, duration, () => target.localScale, v => target.localScale = v, Vector3.one * endValue, -1);
		}

		public static Tweener DOScaleY (this Transform target, float endValue, float duration)
		{
			return Vector (new Tweener (), target, duration, () => target.localScale, v => target.localScale = v, new Vector3 (0, endValue, 0), 1);
		}

		// Euler angles. Fast: the shortest way on each axis.
		public static Tweener DORotate (this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Vector (new Tweener (), target, duration, () => target.eulerAngles, v => target.eulerAngles = v, endValue, -1, mode);
		}

		// Moves through the points from the current world position, at an even speed along the way:
		// straight lines (Linear) or a smooth curve through them (CatmullRom, resolution samples per
		// segment). The mode and gizmo colour only matter for orientation and drawing, which are not simulated.
		public static TweenerPath DOPath (this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			TweenerPath t = new TweenerPath ();
			List<Vector3> way = new List<Vector3> ();
			List<float> lengths = new List<float> ();
			t.startup = () => {
				Vector3 from = target.position;
				List<Vector3> points = new List<Vector3> { from };
				foreach (Vector3 p in path ?? new Vector3[0]) {
					points.Add (t.isRelative ? from + p : p);
				}
				way.Clear ();
				way.Add (from);
				for (int i = 0; i + 1 < points.Count; i++) {
					if (pathType == PathType.CatmullRom) {
						Vector3 p0 = points[Math.Max (i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Math.Min (i + 2, points.Count - 1)];
						int steps = Math.Max (resolution, 1);
						for (int k = 1; k <= steps; k++) {
							float u = (float)k / steps;
							way.Add ((p1 * 2 + (p2 - p0) * u + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (u * u) + (p1 * 3 - p0 - p2 * 3 + p3) * (u * u * u)) * 0.5f);
						}
					} else {
						way.Add (points[i + 1]);
					}
				}
				lengths.Clear ();
				lengths.Add (0);
				for (int i = 1; i < way.Count; i++) {
					lengths.Add (lengths[i - 1] + Vector3.Distance (way[i - 1], way[i]));
				}
			};
			t.apply = (e, n) => {
				if (way.Count == 1) {
					target.position = way[0];
					return;
				}
				Vector3 shift = (way[way.Count - 1] - way[0]) * n;
				float d = e * lengths[lengths.Count - 1];
				int i = 1;
				while (i < way.Count - 1 && lengths[i] < d) {
					i++;
				}
				float seg = lengths[i] - lengths[i - 1];
				float f = seg > 0 ? (d - lengths[i - 1]) / seg : 1;
				target.position = way[i - 1] + (way[i] - way[i - 1]) * f + shift;
			};
			return Setup (t, target, duration);
		}

		// Shakes the scale vibrato times, weaker each time, and ends on the start scale.
		// randomness (degrees) turns each push away from the uniform direction.
		public static Tweener DOShakeScale (this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
		{
			Tweener t = new Tweener ();
			Vector3 from = Vector3.zero;
			Vector3[] offsets = new Vector3[Math.Max (vibrato, 1) + 1];
			t.startup = () => {
				from = target.localScale;
				for (int i = 1; i < offsets.Length - 1; i++) {
					float a = (float)(random.NextDouble () * 2 - 1) * randomness * Mathf.Deg2Rad;
					float amount = strength * (1 - (float)i / (offsets.Length - 1)) * (i % 2 == 1 ? 1 : -1);
					offsets[i] = new Vector3 (Mathf.Cos (a) + Mathf.Sin (a), Mathf.Cos (a) - Mathf.Sin (a), 0) * (amount * 0.7071f);
				}
			};
			t.apply = (e, n) => {
				float k = Mathf.Clamp01 (e) * (offsets.Length - 1);
				int i = Math.Min ((int)k, offsets.Length - 2);
				target.localScale = from + Vector3.Lerp (offsets[i], offsets[i + 1], k - i);
			};
			return Setup (t, target, duration);
		}

		// Moves the local position to endValue in numJumps arcs of height jumpPower.
		public static Tweener DOLocalJump (this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			Tweener t = new Tweener ();
			Vector3 from = Vector3.zero, to = Vector3.zero;
			t.startup = () => {
				from = target.localPosition;
				to = t.isRelative ? from + endValue : endValue;
			};
			t.apply = (e, n) => {
				float s = e * Math.Max (numJumps, 1);
				s -= Mathf.FloorToInt (s);
				Vector3 v = from + (to - from) * (e + n);
				v.y += jumpPower * 4 * s * (1 - s);
				if (snapping) {
					v = new Vector3 (Mathf.Round (v.x), Mathf.Round (v.y), Mathf.Round (v.z));
				}
				target.localPosition = v;
			};
			return Setup (t, target, duration);
		}

		// Fast rotation takes the short way round a change beyond ±180; a change of exactly ±180 keeps its sign.
		static float Fast (float change)
		{
			return Math.Abs (change) > 180 ? Mathf.Repeat (change + 180, 360) - 180 : change;
		}

		// A tween from the value read at start to endValue, on every axis (axis -1) or on one.
		static T Vector<T> (T t, Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, int axis, RotateMode? rotate = null) where T : Tweener
		{
			Vector3 from = Vector3.zero, change = Vector3.zero;
			t.startup = () => {
				from = get ();
				change = t.isRelative ? endValue : endValue - from;
				if (rotate == RotateMode.Fast && !t.isRelative) {
					change = new Vector3 (Fast (change.x), Fast (change.y), Fast (change.z));
				}
			};
			t.apply = (e, n) => {
				Vector3 v = from + change * (e + n);
				if (axis >= 0) {
					Vector3 now = get ();
					if (axis == 0) {
						now.x = v.x;
					} else if (axis == 1) {
						now.y = v.y;
					} else {
						now.z = v.z;
					}
					v = now;
				}
				set (v);
			};
			return Setup (t, target, duration);
		}

		static T Setup<T> (T t, Transform target, float duration) where T : Tweener
		{
			t.target = target;
			t.duration = duration;
			return DOTween.Add (t);
		}
	}
}
