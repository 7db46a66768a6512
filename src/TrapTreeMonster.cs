/*
 * Starts an attack cycle at once in Start, with no Active control. Every timeAttack seconds the
 * collider turns on and the attack animation plays. Idle turns the collider off after
 * timeAttack/2, so with timeAttack 2 the trap is harmful for 1 s of every 2. The coroutine begins
 * with a wait, so the Idle call in Start still runs first.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using DG.Tweening;

public class TrapTreeMonster : TrapBase
{
	[Header("Thời gian tấn công")]
	public float timeAttack;

	public string prefixAnim;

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
		StartCoroutine (EncryptManager.decode ("Nx0MXiAQAgQNHw=="));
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
		if (!isPlay) {
			collider2D.enabled = true;
			anim.Play (prefixAnim + EncryptManager.decode ("PC4ZWgAHHQ=="));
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
