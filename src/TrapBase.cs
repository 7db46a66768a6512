// Base of the traps: start delay, the trap's tween or sequence, and waking by the camera.
using UnityEngine;
using DG.Tweening;

public abstract class TrapBase : ItemBase
{
	/// <summary>
	/// Seconds before the trap starts.
	/// </summary>
	public float timeStart;

	protected Tweener tweener;
	protected Sequence seq;

	/// <summary>
	/// The last wake or sleep asked for; a trap is asleep until the camera wakes it, and the
	/// request waits here until the trap has built its tween or sequence.
	/// </summary>
	private bool playTween;
	private bool playSeq;

	public abstract void Active ();

	public abstract void Deactive ();

	public void PlayTween ()
	{
		playTween = true;
		TweenInit ();
	}

	public void PauseTween ()
	{
		playTween = false;
		TweenInit ();
	}

	public void TweenInit ()
	{
		Apply (tweener, playTween);
	}

	public void PlaySeq ()
	{
		playSeq = true;
		SeqInit ();
	}

	public void PauseSeq ()
	{
		playSeq = false;
		SeqInit ();
	}

	public void SeqInit ()
	{
		Apply (seq, playSeq);
	}

	static void Apply (Tween tween, bool play)
	{
		if (tween == null)
			return;
		if (play)
			tween.Play ();
		else
			tween.Pause ();
	}
}
