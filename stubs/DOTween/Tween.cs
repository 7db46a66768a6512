// Replacement for DOTween's Tween, Tweener and Sequence: timing, delay, loops, ease, callbacks, play/pause/kill.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal float duration;
		internal float delay, elapsedDelay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Ease ease = Ease.OutQuad;
		internal AnimationCurve curve;
		internal bool isRelative;
		internal TweenCallback onComplete;
		internal Sequence parent;
		internal bool alive = true, playing = true, started, completed;
		// time played after the delay, over all loops
		internal float position;
		int lastLoop;

		internal Tween Root {
			get { return parent == null ? this : parent.Root; }
		}

		internal virtual float Duration {
			get { return duration; }
		}

		// one pass over all finite loops (an infinite loop counts once inside a sequence)
		internal float FullDuration {
			get { return Duration * Math.Max (loops, 1); }
		}

		internal virtual bool Has (object target)
		{
			return target == this;
		}

		protected virtual void Startup ()
		{
		}

		// e: the eased progress of the current loop (0 start, 1 end); loop: its index
		protected abstract void Render (float e, int loop);

		public void Play ()
		{
			playing = true;
		}

		public void Pause ()
		{
			playing = false;
		}

		// complete: jump to the end (an infinite loop ends its current loop), fire the callbacks, then kill
		public void Kill (bool complete = false)
		{
			if (!alive || parent != null) {
				return;
			}
			if (complete && !completed) {
				if (loops < 0) {
					loops = Duration > 0 ? (int)(position / Duration) + 1 : 1;
				}
				Goto (float.MaxValue);
			}
			alive = false;
		}

		internal void Tick (float dt)
		{
			if (!playing) {
				return;
			}
			if (elapsedDelay < delay) {
				elapsedDelay += dt;
				if (elapsedDelay < delay) {
					return;
				}
				dt = elapsedDelay - delay;
			}
			Goto (position + dt);
		}

		internal void Goto (float p)
		{
			if (!started) {
				started = true;
				Startup ();
			}
			float d = Duration;
			// inside a sequence an infinite loop plays once
			bool infinite = loops < 0 && parent == null;
			int n = infinite ? int.MaxValue : Math.Max (loops, 1);
			bool end = !infinite && p >= d * n;
			position = end ? d * n : Math.Max (p, 0);
			int loop = 0;
			float t = 1;
			if (end) {
				loop = n - 1;
			} else if (d > 0) {
				loop = (int)(position / d);
				t = position / d - loop;
			}
			if (loop > lastLoop) {
				Render (Pass (1, lastLoop), lastLoop);
				lastLoop = loop;
				if (!Root.alive) {
					return;
				}
			}
			Render (Pass (t, loop), loop);
			if (!Root.alive) {
				return;
			}
			if (end && !completed) {
				completed = true;
				if (parent == null) {
					alive = false;
				}
				if (onComplete != null) {
					onComplete ();
				}
			} else if (!end) {
				completed = false;
			}
		}

		// back to the start of the first loop, without callbacks (a sequence replaying its parts)
		internal void Rewind ()
		{
			position = 0;
			lastLoop = 0;
			completed = false;
			Render (Pass (0, 0), 0);
		}

		float Pass (float t, int loop)
		{
			if (loopType == LoopType.Yoyo && loop % 2 == 1) {
				t = 1 - t;
			}
			if (curve != null) {
				return curve.Evaluate (t);
			}
			switch (ease) {
			case Ease.OutQuad:
				return t * (2 - t);
			}
			return t;
		}
	}

	// A tween of one transform; what it reads at start and writes each frame is given by the shortcut that made it.
	public class Tweener : Tween
	{
		internal Transform target;
		internal Action startup;
		// eased progress, number of whole changes to add (Incremental loops)
		internal Action<float, int> apply;

		internal override bool Has (object target)
		{
			return target == this || ReferenceEquals (target, this.target);
		}

		protected override void Startup ()
		{
			if (target == null) {
				Root.alive = false;
				return;
			}
			startup ();
		}

		protected override void Render (float e, int loop)
		{
			if (target == null) {
				// the target was destroyed: the tween (or its sequence) dies silently
				Root.alive = false;
				return;
			}
			apply (e, loopType == LoopType.Incremental ? loop : 0);
		}
	}

	// What DOPath returns.
	public class TweenerPath : Tweener
	{
	}

	// Parts played one after another: tweens (after their own delay), intervals and callbacks.
	public class Sequence : Tween
	{
		class Part
		{
			public Tween tween;
			public float interval;
			public TweenCallback callback;
		}

		readonly List<Part> parts = new List<Part> ();
		// index of the next part whose callback may fire in this forward pass
		int cursor;
		int partsLoop = -1;

		internal Sequence ()
		{
			ease = Ease.Linear;
		}

		internal override float Duration {
			get {
				float d = 0;
				foreach (Part p in parts) {
					d += Span (p);
				}
				return d;
			}
		}

		static float Span (Part p)
		{
			return p.tween != null ? p.tween.delay + p.tween.FullDuration : p.interval;
		}

		internal override bool Has (object target)
		{
			if (target == this) {
				return true;
			}
			foreach (Part p in parts) {
				if (p.tween != null && p.tween.Has (target)) {
					return true;
				}
			}
			return false;
		}

		public Sequence Append (Tween t)
		{
			if (t != null && t.parent == null && t != this) {
				t.parent = this;
				DOTween.Remove (t);
				parts.Add (new Part { tween = t });
			}
			return this;
		}

		public Sequence AppendInterval (float interval)
		{
			parts.Add (new Part { interval = interval });
			return this;
		}

		public Sequence AppendCallback (TweenCallback callback)
		{
			parts.Add (new Part { callback = callback });
			return this;
		}

		protected override void Render (float e, int loop)
		{
			float time = e * Duration;
			if (loop != partsLoop) {
				partsLoop = loop;
				cursor = loopType == LoopType.Yoyo && loop % 2 == 1 ? parts.Count : 0;
			}
			float[] starts = new float[parts.Count];
			float s = 0;
			for (int i = 0; i < parts.Count; i++) {
				starts[i] = s;
				s += Span (parts[i]);
			}
			// parts not reached yet go back to their start, the last first
			for (int i = parts.Count - 1; i >= 0; i--) {
				Tween t = parts[i].tween;
				if (t != null && t.started && time < starts[i] + t.delay && (t.position > 0 || t.completed)) {
					t.Rewind ();
					if (!Root.alive) {
						return;
					}
				}
			}
			for (int i = 0; i < parts.Count; i++) {
				Part p = parts[i];
				if (time < starts[i]) {
					break;
				}
				if (p.tween != null) {
					float local = time - starts[i] - p.tween.delay;
					if (local >= 0) {
						local = Math.Min (local, p.tween.FullDuration);
						if (!p.tween.started || local != p.tween.position) {
							p.tween.Goto (local);
						}
					}
				} else if (p.callback != null && i >= cursor) {
					cursor = i + 1;
					p.callback ();
				}
				if (!Root.alive) {
					return;
				}
			}
		}
	}
}
