/*
 * Alternates the trap between a harmful attack state and an idle state. Start puts it in idle at
 * once, then after timeStart seconds starts the coroutine named by the decoded string. Each attack
 * turns on the collider, plays the attack animation and optionally pulses the scale. After
 * timeAttack/2 seconds, Idle turns the collider off again.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Holoville.HOTween;

public class TrapHedgehog : TrapBase
{
	[Header("Thời gian tấn công")]
	public float timeAttack;

	public string prefixAnim;

	public bool scale;

	private tk2dSpriteAnimator anim;

	private bool isPlay;

	public override void Active ()
	{
	}

	public override void Deactive ()
	{
	}

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<tk2dSpriteAnimator> ();

		DOTween.Sequence ().AppendInterval (timeStart).AppendCallback (() => {
			StartCoroutine (EncryptManager.decode ("Nx0MXiAQAgQNHw=="));
		});
		Idle ();
	}

	IEnumerator TrapAttack ()
	{
		while (true) {
			yield return new WaitForSeconds (timeAttack);
			Attack ();
		}
	}

	void Attack ()
	{
		// isPlay blocks a new attack until Idle has cleared it.
		if (!isPlay) {
			collider2D.enabled = true;
			anim.Play (prefixAnim + EncryptManager.decode ("PC4ZWgAHHQ=="));
			if (scale) {
				// With timeAttack 2, growing and shrinking each take 0.98 s, so growth ends just
				// before Idle at 1 s, and the shrink runs on after the collider is already off.
				itemTrans.DOScale (1.4f, timeAttack / 2 - 0.02f).SetEase (Ease.Linear).OnComplete (() => {
					itemTrans.DOScale (1, timeAttack / 2 - 0.02f).SetEase (Ease.Linear);
				});
			}
			DOTween.Sequence ().AppendInterval (timeAttack / 2).AppendCallback (() => {
				Idle ();
			});
			isPlay = true;
		}
	}

	void Idle ()
	{
		collider2D.enabled = false;
		isPlay = false;
		anim.Play (prefixAnim + EncryptManager.decode ("PCYJQgQ="));
	}
}
