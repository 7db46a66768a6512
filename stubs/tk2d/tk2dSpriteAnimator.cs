// Stand-in for the 2D toolkit's sprite animator: which clip plays.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string defaultClipName;

	public string CurrentClip { get; private set; }

	// Plays the current clip again, or the default clip when none was played yet.
	public void Play ()
	{
		Play (CurrentClip != null ? CurrentClip : defaultClipName);
	}

	public void Play (string name)
	{
		CurrentClip = name;
	}

	public void StopAndResetFrame ()
	{
	}
}
