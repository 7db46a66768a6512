// Stand-in for the targeting plug-in's Targetable: what a TargetTracker detects, with its delegates.
using UnityEngine;

namespace PathologicalGames
{
	public class Targetable : MonoBehaviour
	{
		public delegate void OnDetectedDelegate (TargetTracker source);
		public delegate void OnNotDetectedDelegate (TargetTracker source);

		OnDetectedDelegate onDetected;
		OnNotDetectedDelegate onNotDetected;

		public void AddOnDetectedDelegate (OnDetectedDelegate del)
		{
			onDetected += del;
		}

		public void AddOnNotDetectedDelegate (OnNotDetectedDelegate del)
		{
			onNotDetected += del;
		}

		internal void Detected (TargetTracker source)
		{
			if (onDetected != null)
				onDetected (source);
		}

		internal void NotDetected (TargetTracker source)
		{
			if (onNotDetected != null)
				onNotDetected (source);
		}

		// Trackers that hold this one lose it while it is still alive.
		void OnDisable ()
		{
			foreach (TargetTracker tracker in FindObjectsOfType<TargetTracker> ())
				tracker.Lose (this);
		}
	}
}
