// Replacement for the DOTween tweening library's entry point: the tween list, its per-frame updater, Kill/KillAll, the enums.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback ();

	public enum Ease { Linear, OutQuad }

	public enum LoopType { Restart, Yoyo, Incremental }

	public enum PathType { Linear, CatmullRom }

	public enum PathMode { Ignore, Full3D, TopDown2D }

	public enum RotateMode { Fast }

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween> ();
		static TweenUpdater updater;

		static DOTween ()
		{
			Engine.Resetting += () => {
				foreach (Tween t in tweens) {
					t.alive = false;
				}
				tweens.Clear ();
				updater = null;
			};
		}

		public static void Init ()
		{
		}

		public static Sequence Sequence ()
		{
			return Add (new Sequence ());
		}

		// Kills the running tweens whose target is the object (a transform, or the tween itself);
		// a sequence goes too when one of its parts has that target. complete: jump to the end first.
		public static int Kill (object target, bool complete = false)
		{
			return target == null ? 0 : KillWhere (t => t.Has (target), complete);
		}

		public static int KillAll (bool complete = false)
		{
			int n = KillWhere (t => true, complete);
			// Tweens the completing callbacks started go too.
			return n + KillWhere (t => true, false);
		}

		static int KillWhere (System.Predicate<Tween> match, bool complete)
		{
			int n = 0;
			foreach (Tween t in tweens.ToArray ()) {
				if (t.alive && t.parent == null && match (t)) {
					t.Kill (complete);
					n++;
				}
			}
			tweens.RemoveAll (t => !t.alive);
			return n;
		}

		internal static T Add<T> (T t) where T : Tween
		{
			if (updater == null) {
				GameObject go = new GameObject ("DOTween");
				Object.DontDestroyOnLoad (go);
				updater = go.AddComponent<TweenUpdater> ();
			}
			tweens.Add (t);
			return t;
		}

		internal static void Remove (Tween t)
		{
			tweens.Remove (t);
		}

		internal static void Tick (float dt)
		{
			foreach (Tween t in tweens.ToArray ()) {
				if (t.alive && t.parent == null) {
					// As the library's safe mode: a failing callback is logged and the other tweens go on.
					try {
						t.Tick (dt);
					} catch (System.Exception e) {
						Debug.LogWarning ("Tween callback failed: " + e.Message);
						t.alive = false;
					}
				}
			}
			tweens.RemoveAll (t => !t.alive || t.parent != null);
		}
	}

	// The hidden object whose Update advances every tween by the scaled frame time.
	internal class TweenUpdater : MonoBehaviour
	{
		void Update ()
		{
			DOTween.Tick (Time.deltaTime);
		}
	}
}
