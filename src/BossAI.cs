// A walking boss: goes for the player and strikes it within reach, jumps over kame shots, is hurt by the player and ends the level at zero HP.
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Rooster;

public class BossAI : EnemyBase
{
	[Header("Danh sách animation")]
	[SpineAnimation]
	public string hitAnimation;
	[SpineAnimation]
	public string deathAnimation;
	[SpineAnimation]
	public string fireAnimation;

	public int numberStar;
	/// <summary>
	/// A blow every attackRate seconds while the player is within attackReach on x.
	/// </summary>
	public float attackRate = 1f;
	public float attackReach = 1f;

	private float maxHP;
	private bool isHurt;
	private bool isDie;
	private Transform target;
	private float nextAttack;

	void Start ()
	{
		maxHP = HP;
	}

	void Update ()
	{
		if (target == null || isDie)
			return;
		bool right = target.position.x > enemyTrans.position.x;
		FlipFaceAsisX (right);
		enm2D.ResetWalk ();
		if (right)
			enm2D.MoveRight ();
		else
			enm2D.MoveLeft ();
		if (Mathf.Abs (target.position.x - enemyTrans.position.x) <= attackReach && Time.time >= nextAttack)
			StartCoroutine (Attack ());
	}

	/// <summary>
	/// Until the next physics step the boss's own collider is fighting-tagged, which hurts the player
	/// (Songoku.OnTriggerEnter2D); turning it off and on lets a player already touching it meet it anew.
	/// </summary>
	IEnumerator Attack ()
	{
		nextAttack = Time.time + attackRate;
		SetAnimationState (1, fireAnimation, false);
		string bodyTag = tag;
		tag = Tags.BULLET_FIGHTING;
		collider2D.enabled = false;
		collider2D.enabled = true;
		yield return new WaitForFixedUpdate ();
		tag = bodyTag;
	}

	/// <summary>
	/// The player in range: walk toward it. A kame shot in range: jump over it.
	/// </summary>
	public void OnDetectedPlayer (GameObject obj)
	{
		if (obj.GetComponent<BulletKame> () != null)
			enm2D.Jump ();
		else
			target = obj.transform;
	}

	public void OnNotDetectedPlayer (GameObject obj)
	{
		if (obj.GetComponent<BulletKame> () != null) {
			enm2D.JumpUp ();
		} else {
			target = null;
			enm2D.ResetWalk ();
		}
	}

	/// <summary>
	/// Loses the player's attack, then ignores hits for 0.5 s.
	/// </summary>
	public void Hurt ()
	{
		if (isHurt || isDie)
			return;
		isHurt = true;
		DOTween.Sequence ().AppendInterval (0.5f).AppendCallback (() => isHurt = false);
		SoundManager.Instance.PlaySound (EncryptManager.decode ("FQoyRhQWAg=="));
		PoolUtils.Spawn (EncryptManager.decode ("OCoLSAQHAjgoHQcXVw=="), collider2D.bounds.center, Quaternion.identity);
		SetAnimationState (1, hitAnimation, false);
		HP -= ControllerManager.GetSongoku ().attack;
		BossHP.Instance.Show (HP, maxHP);
		if (HP <= 0)
			Death ();
	}

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag (Tags.BULLET_PLAYER)) {
			PoolUtils.Despawn (col.transform);
			Hurt ();
		}
	}

	void Death ()
	{
		isDie = true;
		SetAnimationState (0, deathAnimation, false);
		// Made after EndGame, whose KillAll would end it.
		EndGame ();
		DOTween.Sequence ().AppendInterval (2f).AppendCallback (() => {
			UIMainManager.Instance.ShowPopupFinishBoss (numberStar);
			Destroy (gameObject);
		});
	}

	/// <summary>
	/// Ends the fight: the boss stops, every tween completes and the level ends.
	/// </summary>
	public void EndGame ()
	{
		target = null;
		enm2D.ResetWalk ();
		DOTween.KillAll (true);
		ControllerManager.Instance.EndLevel ();
	}
}
