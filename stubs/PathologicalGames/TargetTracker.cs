// Stand-in for the targeting plug-in's TargetTracker: detects the Targetables within range each frame.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class TargetTracker : MonoBehaviour
	{
		public float range = 5f;

		readonly List<Targetable> detected = new List<Targetable> ();

		void LateUpdate ()
		{
			Vector2 here = transform.position;
			foreach (Targetable target in FindObjectsOfType<Targetable> ()) {
				if (!target.isActiveAndEnabled || IsMine (target.transform))
					continue;
				bool inRange = Vector2.Distance (here, target.transform.position) <= range;
				if (inRange && !detected.Contains (target)) {
					detected.Add (target);
					target.Detected (this);
				} else if (!inRange && detected.Contains (target)) {
					Lose (target);
				}
			}
			detected.RemoveAll (t => t == null);
		}

		// A Targetable on this object or below it is never reported.
		bool IsMine (Transform t)
		{
			for (; t != null; t = t.parent)
				if (t == transform)
					return true;
			return false;
		}

		internal void Lose (Targetable target)
		{
			if (detected.Remove (target))
				target.NotDetected (this);
		}

		// A disabled tracker forgets its targets silently and detects them again when enabled.
		void OnDisable ()
		{
			detected.Clear ();
		}
	}
}
