// An enemy: walks and turns at walls or stands and shoots, and is stomped, shelled, hurt and killed.
using UnityEngine;
using Rooster;

public class EnemyAI : EnemyBase
{
	public EnemyAIType aiType;
	public EnemyShootType shootType;

	[SpineAnimation]
	public string deathAnimation;

	[HideInInspector]
	public bool isDie;
	[HideInInspector]
	public bool isSermi;
	/// <summary>
	/// Two-stage enemy: the first stomp leaves a shell, the second kills it.
	/// </summary>
	public bool isSermiDie;
	/// <summary>
	/// Either flag makes the enemy hurt the player from above too, so it cannot be stomped.
	/// </summary>
	public bool enemyHit;
	public bool notDown;

	private float maxHP;
	private bool isActive;
	private bool isAttack;
	private float nextFire;

	void Start ()
	{
		maxHP = HP;
		if (aiType == EnemyAIType.Walk_Detected) {
			FlipFaceAsisX (false);
			enm2D.MoveLeft ();
		}
		// Asleep until the camera wakes it.
		enm2D.StopWalk ();
	}

	void Update ()
	{
		if (!isActive || isDie || isSermi)
			return;
		Bounds bounds = collider2D.bounds;
		if (aiType == EnemyAIType.Walk_Detected) {
			// Turns back when a wall stands within 0.1 ahead.
			Vector3 ahead = bounds.center + (FlipFace ? Vector3.right : Vector3.left) * (bounds.extents.x + 0.1f);
			if (Physics2D.Linecast (bounds.center, ahead, groundLayerMask))
				Turn ();
		}
		if (isAttack && Time.time >= nextFire) {
			nextFire = Time.time + 1f;
			PoolUtils.Spawn<BulletEnemy> (bullet, bounds.center, Quaternion.identity).Action (shootType, FlipFace, bulletSpeed, enemyTrans);
		}
	}

	void Turn ()
	{
		FlipFaceAsisX (!FlipFace);
		enm2D.RevertWalk ();
	}

	public void OnDetectedPlayer (Songoku songoku)
	{
		if (aiType == EnemyAIType.Walk_Detected)
			WalkDetectedAction ();
		else if (aiType == EnemyAIType.Slient_Detected)
			SlientDetectedAction ();
	}

	public void OnNotDetectedPlayer (Songoku songoku)
	{
		if (aiType == EnemyAIType.Slient_Detected)
			SlientDetectedAction ();
	}

	public void WalkDetectedAction ()
	{
		if (isDie || isSermi)
			return;
		if (FlipFace != (enemyTrans.position.x < ControllerManager.GetSongoku ().transform.position.x))
			Turn ();
		enm2D.MoveFast (2f);
	}

	/// <summary>
	/// Switches the attack on or off: on when the player comes in range, off when the player
	/// leaves.
	/// </summary>
	public void SlientDetectedAction ()
	{
		isAttack = !isAttack;
	}

	public void Active ()
	{
		isActive = true;
		if (!isDie && !isSermi)
			enm2D.Walk ();
	}

	public void Deactive ()
	{
		isActive = false;
		enm2D.StopWalk ();
	}

	public void Hurt ()
	{
		if (isDie)
			return;
		HP -= ControllerManager.GetSongoku ().attack;
		enemyHPBar.Show (HP, maxHP);
		if (HP <= 0)
			Death (true);
	}

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag (Tags.BULLET_PLAYER)) {
			PoolUtils.Despawn (col.transform);
			Hurt ();
		}
	}

	public void Death (bool reward)
	{
		if (isDie)
			return;
		isDie = true;
		if (reward)
			AddReward ();
		SetAnimationState (0, deathAnimation, false);
		collider2D.enabled = false;
		enm2D.StopWalk ();
		DeactiveMotorPlatform ();
		Destroy (gameObject, 1f);
	}

	/// <summary>
	/// The first stomp of a two-stage enemy: it stays as a harmless, still shell.
	/// </summary>
	public void SermiDeath ()
	{
		isSermi = true;
		isSermiDie = false;
		enm2D.StopWalk ();
	}

	/// <summary>
	/// Killed at once with rewards, shell or not (a box broken under it).
	/// </summary>
	public void AllDeath ()
	{
		Death (true);
	}
}
