// Stand-in for the skeletal-animation component: a skeleton and an animation state advanced each frame.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
	public float timeScale = 1f;
	// Whether an animation started through AnimationName loops.
	public bool loop = true;

	Spine.Skeleton mSkeleton;
	Spine.AnimationState mState;

	public Spine.Skeleton skeleton
	{
		get
		{
			if (mSkeleton == null)
				mSkeleton = new Spine.Skeleton ();
			return mSkeleton;
		}
	}

	public Spine.AnimationState state
	{
		get
		{
			if (mState == null)
				mState = new Spine.AnimationState ();
			return mState;
		}
	}

	// The animation on track 0; setting a different name starts it at once.
	public string AnimationName
	{
		get
		{
			Spine.TrackEntry entry = state.GetCurrent (0);
			return entry == null ? null : entry.Name;
		}
		set
		{
			if (value != AnimationName)
				state.SetAnimation (0, value, loop);
		}
	}

	void Update ()
	{
		state.Update (Time.deltaTime * timeScale);
	}
}

// Marks a field that names an animation; nothing reads it.
[System.AttributeUsage (System.AttributeTargets.Field)]
public class SpineAnimation : System.Attribute
{
	public SpineAnimation (string startsWith = "", string dataField = "")
	{
	}
}
