// Stand-in for the UI kit's tweens: position, alpha and scale tweens that play when enabled and switch off at the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay = 0f;
	public float duration = 1f;
	// Called each time a play reaches its end (either way), after the tween has disabled itself.
	public System.Action onFinished;

	bool mForward = true;
	float mFactor = 0f;
	float mDelayLeft = 0f;

	protected abstract void OnUpdate (float factor);

	// Enabling starts a play from the beginning of the current direction (forward until told otherwise).
	void OnEnable ()
	{
		mFactor = mForward ? 0f : 1f;
		mDelayLeft = delay;
		OnUpdate (mFactor);
	}

	void Update ()
	{
		float dt = Time.deltaTime;
		if (mDelayLeft > 0f) {
			mDelayLeft -= dt;
			if (mDelayLeft > 0f)
				return;
			dt = -mDelayLeft;
		}
		float step = duration > 0f ? dt / duration : 1f;
		mFactor += mForward ? step : -step;
		bool done = mForward ? mFactor >= 0.9999f : mFactor <= 0.0001f;
		if (done)
			mFactor = mForward ? 1f : 0f;
		OnUpdate (mFactor);
		if (done) {
			enabled = false;
			if (onFinished != null)
				onFinished ();
		}
	}

	// Plays from the start of the given direction, even if a play is running.
	public void Play (bool forward)
	{
		mForward = forward;
		if (enabled)
			OnEnable ();
		else
			enabled = true;
	}

	public void PlayReverse ()
	{
		Play (false);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor)
	{
		transform.localPosition = Vector3.Lerp (from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate (float factor)
	{
		transform.localScale = Vector3.Lerp (from, to, factor);
	}
}

// Sets the alpha of the UIWidget on the same object (none: nothing to set).
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate (float factor)
	{
		UIWidget widget = GetComponent<UIWidget> ();
		if (widget != null)
			widget.alpha = Mathf.Lerp (from, to, factor);
	}
}
