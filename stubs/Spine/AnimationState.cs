// Stand-in for the skeletal-animation runtime: skeleton flip, tracks of named animations, one second each (colour and mixes not kept).
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class Skeleton
	{
		public bool flipX;
		public bool flipY;

		public void SetColor (Color c)
		{
		}
	}

	public class TrackEntry
	{
		public string Name;
		public bool Loop;
		// Queued entries: seconds after the previous one starts (0 or less: when it ends).
		public float Delay;
		// Seconds played (scaled).
		public float Time;
		internal bool completed;
		internal TrackEntry next;
	}

	public class AnimationStateData
	{
		public void SetMix (string fromName, string toName, float duration)
		{
		}
	}

	// Every animation lasts one second here: a non-looping one raises Complete once after one second.
	public class AnimationState
	{
		public const float Length = 1f;

		public delegate void CompleteDelegate (AnimationState state, int trackIndex, int loopCount);

		public event CompleteDelegate Complete;

		public AnimationStateData Data = new AnimationStateData ();

		List<TrackEntry> tracks = new List<TrackEntry> ();

		public TrackEntry GetCurrent (int trackIndex)
		{
			return trackIndex < tracks.Count ? tracks [trackIndex] : null;
		}

		// Replaces what plays on the track and drops what was queued.
		public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop)
		{
			while (tracks.Count <= trackIndex)
				tracks.Add (null);
			TrackEntry entry = new TrackEntry { Name = animationName, Loop = loop };
			tracks [trackIndex] = entry;
			return entry;
		}

		// Queues after the last entry of the track (starts at once on an empty track).
		public TrackEntry AddAnimation (int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry last = GetCurrent (trackIndex);
			if (last == null)
				return SetAnimation (trackIndex, animationName, loop);
			while (last.next != null)
				last = last.next;
			last.next = new TrackEntry { Name = animationName, Loop = loop, Delay = delay };
			return last.next;
		}

		public void Update (float delta)
		{
			for (int i = 0; i < tracks.Count; i++) {
				TrackEntry entry = tracks [i];
				if (entry == null)
					continue;
				entry.Time += delta;
				if (!entry.Loop && !entry.completed && entry.Time >= Length - 0.0001f) {
					entry.completed = true;
					if (Complete != null)
						Complete (this, i, 1);
				}
				TrackEntry next = tracks [i] == entry ? entry.next : null;
				if (next != null && entry.Time >= (next.Delay > 0f ? next.Delay : Length) - 0.0001f)
					tracks [i] = next;
			}
		}
	}
}

namespace Spine.Unity
{
}
