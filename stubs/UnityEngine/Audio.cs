// Stand-in for the engine's AudioClip, AudioSource (state only, no sound) and AnimationCurve/Keyframe.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		bool playing;

		public bool isPlaying { get { return playing && go.Live && enabled; } }

		public void Play () { playing = true; }

		public void Stop () { playing = false; }

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume)
		{
			Console.Out.WriteLine ("PlayClipAtPoint " + (clip != null ? clip.name : "(none)"));
		}
	}

	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe (float time, float value) { this.time = time; this.value = value; }
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		/// <summary>
		/// Starts with keys (0,0) and (1,1), unlike the engine's parameterless curve, which has no
		/// keys and evaluates to 0.
		/// </summary>
		public AnimationCurve () { keys = new Keyframe[] { new Keyframe (0, 0), new Keyframe (1, 1) }; }

		// Linear between keys, constant outside them.
		public float Evaluate (float time)
		{
			if (keys == null || keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++) {
				if (time <= keys[i].time) {
					float span = keys[i].time - keys[i - 1].time;
					float t = span > 0 ? (time - keys[i - 1].time) / span : 1f;
					return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * t;
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
