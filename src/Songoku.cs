/*
 * Drives the player character. Each frame it picks a Spine animation from the motor state, faces
 * the movement direction, fires pooled projectiles while firing is held and charges remain, and
 * parents itself to one-way platforms underfoot. Trigger contacts route damage, enemy stomps,
 * checkpoints and death zones into Hurt and Death, which spend lives through ControllerManager and
 * end in game over. The level field turns every animation name into a level-specific one through
 * CurrentAnimation, so SetLevel changes all clips at once. Enemy trackers are told when this
 * target is detected or lost, and SongokuController2D input is paused during transformation and
 * death.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;
using Spine;
using Rooster;

public class Songoku : CharacterBase
{
	public const int LEVEL_NORMAL = 1;

	public const int LEVEL_XAYDA = 2;

	public static Songoku ins;

	[Header("Chỉ số songoku")]
	public float attack = 0;

	[Header("Other Objects")]
	public Transform gunTip;
	public SongokuController2D songokuController2D;
	public LayerMask layerCollideHurts;
	public LayerMask layerCollidePlatformMove;
	public GameObject boxFighting;

	[HideInInspector]
	public bool isFighting = false;

	[HideInInspector]
	public bool isSaiyan = false;
	string fightAnim;
	/// <summary>
	/// Set by Fire and cleared by StopFire. While true, Update leaves the jump, walk and idle clips
	/// alone and shoots whenever the delay and charges allow.
	/// </summary>
	bool isFire = false;
	[Header("Thời gian đạn bắn")]
	public float fireRateDelay = 0.4f;
	/// <summary>
	/// Earliest Time.time for the next shot. With fireRateDelay 0.4, a shot at 2.0 s blocks the
	/// next one until 2.4 s.
	/// </summary>
	float nextFire;
	/// <summary>
	/// Stays true through the fall that follows a jump, so the jump clip holds until the motor
	/// leaves the falling states.
	/// </summary>
	bool _isJumping = false;
	int level = 0;

	public float bulletSpeed = 8f;
	bool isHurt = false;

	[SpineAnimation("", "")]
	[Header("Danh sách animation")]
	public string shootAnimation;
	[SpineAnimation("", "")]
	public string[] fightAnimation;
	[SpineAnimation("", "")]
	public string walkAnimation;
	[SpineAnimation("", "")]
	public string jumpAnimation;
	[SpineAnimation("", "")]
	public string idleAnimation;
	[SpineAnimation("", "")]
	public string deathAnimation;
	[SpineAnimation("", "")]
	public string saiyanAnimation;
	[SpineAnimation("", "")]
	public string hitAnimation;
	[SpineAnimation("", "")]
	public string eatBloodAnimation;

	private Color currentColor;

	public PathologicalGames.Targetable target;

	/// <summary>
	/// Set on reaching a checkpoint; from then on Hurt and Death do nothing.
	/// </summary>
	private bool IsWin = false;

	private Vector2 posOneWay;

	/// <summary>
	/// Lazily finds the scene's Songoku on first use and caches it in ins.
	/// </summary>
	public static Songoku Instance {
		get {
			if (ins == null) {
				ins = FindObjectOfType<Songoku> ();
			}
			return ins;
		}
	}

	/// <summary>
	/// Level 2 is chosen only when returning from a relife with saiya saved true by Death; every
	/// other start uses level 1. Attack power is read from saved preferences.
	/// </summary>
	void Start ()
	{ 
		skeletonAnimation.state.Complete += OnAnimationComplete;
		if (!GameManager.Instance.checkRelife) {
			SetLevel (LEVEL_NORMAL);
		} else {
			if (GameManager.Instance.saiya) {
				SetLevel (LEVEL_XAYDA);
			} else {
				SetLevel (LEVEL_NORMAL);
			}
		}

		target.AddOnDetectedDelegate (OnDetected);
		target.AddOnNotDetectedDelegate (OnNotDetected);
		this.attack = GameSharedPref.GetPower ();
	}

	/// <summary>
	/// Forwards detection to whichever of EnemyAI, BossAI or EnemyAttackAI the tracker carries,
	/// checked in that order; bosses receive the GameObject instead of this component.
	/// </summary>
	void OnDetected (PathologicalGames.TargetTracker source)
	{
		if (source.GetComponent(typeof(EnemyAI))) {
			source.GetComponent<EnemyAI> ().OnDetectedPlayer (this);
		} else if (source.GetComponent (typeof(BossAI))) {
			source.GetComponent<BossAI> ().OnDetectedPlayer (this.gameObject);
		} else if (source.GetComponent (typeof(EnemyAttackAI))) {
			source.GetComponent<EnemyAttackAI> ().OnDetectedPlayer (this);
		}
	}

	void OnNotDetected (PathologicalGames.TargetTracker source)
	{
		if (source.GetComponent(typeof(EnemyAI))) {
			source.GetComponent<EnemyAI> ().OnNotDetectedPlayer (this);
		} else if (source.GetComponent (typeof(BossAI))) {
			source.GetComponent<BossAI> ().OnNotDetectedPlayer (this.gameObject);
		} else if (source.GetComponent (typeof(EnemyAttackAI))) {
			source.GetComponent<EnemyAttackAI> ().OnNotDetectedPlayer (this);
		}
	}

	void OnAnimationComplete (Spine.AnimationState state, int trackIndex, int loopCount)
	{
	}

	public void Hurt ()
	{
		// Ignored while transforming, already hurt, after a win or when dead, so overlapping
		// hazards cost one life per hurt window.
		if (!isSaiyan && !isHurt && !IsWin && !isDie) {
			SoundManager.Instance.PlaySound (EncryptManager.decode ("DwAeSz4IHwMLRQ=="));
			isHurt = true;
			StartCoroutine (EncryptManager.decode ("JgEJZhQWAg=="));
			if (ControllerManager.Instance.totalLife > 1) {
				// A second coroutine starts only when more than one life remains; EndHurt stops it
				// by the same encoded name one second later.
				StartCoroutine (EncryptManager.decode ("KxofWiwBBQ0="));
			}
			ControllerManager.Instance.UpdateLife (-1, null);
		}
	}

	IEnumerator EndHurt ()
	{
		yield return new WaitForSeconds (1f);
		SetAnimationName (CurrentAnimation(idleAnimation));
		isHurt = false;
		meshRenderer.enabled = true;
		// StopCoroutine with a string only stops a coroutine started with that same string, here
		// the one from Hurt.
		StopCoroutine (EncryptManager.decode ("KxofWiwBBQ0="));
		SetColor (Color.white);
		// Casts a vertical line from the feet up the collider height against layerCollideHurts. If
		// a hazard still overlaps, Hurt runs again, so standing in damage costs a life every
		// second.
		bool isCollideHurt = Physics2D.Linecast (new Vector2 (characterTrans.position.x, characterTrans.position.y), new Vector2 (characterTrans.position.x, characterTrans.position.y + collider2D.size.y), layerCollideHurts);
		if (isCollideHurt) {
			Hurt ();
		}
	}

	IEnumerator HurtMesh ()
	{
		while (true) {
			yield return new WaitForSeconds (0.2f);
			meshRenderer.enabled = !meshRenderer.enabled;
			SetColor (Color.red);
		}
	}

	public void ToSaiyan ()
	{
		if (isSaiyan || isDie) {
			return;
		}
		SoundManager.Instance.PlaySound (EncryptManager.decode ("MwAaSxM7IxUxREQ="));
		// Input stays off for 0.1 s while the transform clip starts. isSaiyan also makes Update,
		// Hurt and the controller's Update skip that window.
		songokuController2D.StopController ();
		isSaiyan = true;
		SetLevel (LEVEL_XAYDA);
		SetAnimationState (0, saiyanAnimation, false);

		DOTween.Sequence ().AppendInterval (0.1f).AppendCallback (() => {
			songokuController2D.RunController ();
			SetAnimationName (CurrentAnimation(idleAnimation));
			isSaiyan = false;
		});
	}

	/// <summary>
	/// Reports whether beam charges remain, not the isSaiyan transform flag; firing and the state
	/// Death saves both depend on this.
	/// </summary>
	public bool IsSaiyan ()
	{
		return ControllerManager.Instance.totalKame > 0;
	}

	public void Fighting ()
	{
		if (!isFighting && !isDie) {
			SoundManager.Instance.PlaySound (EncryptManager.decode ("IhsZTwIPKTYZGwcWOh5S"));
			boxFighting.SetActive (true);
			// Random.Range with ints excludes the maximum, so any fightAnimation index can be
			// picked. The clip plays on track 1 over the movement track.
			fightAnim = CurrentAnimation (fightAnimation [UnityEngine.Random.Range (0, fightAnimation.Length)]);
			SetAnimationState (1, fightAnim, false);

			isFighting = true;
			DOTween.Sequence ().AppendInterval (0.433f).AppendCallback (() => {
				StopFighting ();
			});

			// The hit box is live only for the first 0.2 s of the punch, while isFighting blocks a
			// new punch until 0.433 s.
			DOTween.Sequence ().AppendInterval (0.2f).AppendCallback (() => {
				boxFighting.SetActive (false);
			});
		}
	}

	public void StopFighting ()
	{
		isFighting = false;
	}

	public void Fire ()
	{
		isFire = true;
	}

	public void StopFire ()
	{
		isFire = false;
	}

	void Shoot ()
	{
		SoundManager.Instance.PlaySound (EncryptManager.decode("EAIPcQcNBAAMFRke"));
		// The pool key gets suffix 1 or 2, since the integer Range excludes 3. A localScale.x of 1
		// or -1 sets the travel direction.
		BulletKame bullet = PoolUtils.Spawn<BulletKame>(EncryptManager.decode("OC0YQg0BAjg+GBQLAFw=") + UnityEngine.Random.Range(1, 3), gunTip.position, Quaternion.identity);
		bullet.Move (characterTrans.localScale.x, bulletSpeed);

		ControllerManager.Instance.UpdateBeam (-1, null);
		// After a charge is spent, if IsSaiyan now reports none left, the animation level returns
		// to normal after 0.5 s.
		if (!IsSaiyan ()) {
			DOTween.Sequence ().AppendInterval (0.5f).AppendCallback (() => {
				SetLevel (LEVEL_NORMAL);
			});
		}
	}

	public bool isDie { get; set;}

	public void Relife ()
	{
		songokuController2D.RunController ();
		SetAnimationName (CurrentAnimation(idleAnimation));
		isDie = false;
	}

	public void Death ()
	{
		if (isDie || IsWin) {
			return;
		}
		SoundManager.Instance.PlaySound (EncryptManager.decode ("DwAeSz4IHwMLRQ=="));
		isDie = true;
		songokuController2D.StopController ();
		SetAnimationState (0, deathAnimation, false);
		SmoothFollow.Instance.StopCamera ();
		LevelManager.Instance.EndBoss ();

		// Saves the charge state so that Start can restore level 2 after a relife.
		GameManager.Instance.saiya = IsSaiyan ();
		StartCoroutine (EncryptManager.decode ("JgEJaQAJEw=="));
	}

	IEnumerator EndGame ()
	{
		yield return new WaitForSeconds (1f);
		Destroy (gameObject);
		ControllerManager.Instance.GameOver ();
	}

	public override void OnCollisionEnter2D (Collision2D col)
	{
		if (col.collider.CompareTag (Tags.BULLET_ENEMY)) {
			col.collider.GetComponent<BulletEnemy> ().DestroyBullet ();
		}
	}

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag (Tags.BULLET_ENEMY)) {
			// The hit effect and bullet removal happen only outside the hurt window, but Hurt is
			// called either way and applies its own guards.
			if (!isHurt) {
				if (col.GetComponent (typeof(BulletEnemy))) {
					PoolUtils.Spawn (EncryptManager.decode ("OCoLSAQHAjgoHQcXVw=="), new Vector3 (characterTrans.position.x, characterTrans.position.y + collider2D.size.y / 2f), Quaternion.identity);
					col.GetComponent<BulletEnemy> ().DestroyBullet ();
				} else if (col.GetComponent (typeof(BulletBoss))) {
					PoolUtils.Spawn (EncryptManager.decode ("OCoLSAQHAjgoHQcXVw=="), new Vector3 (characterTrans.position.x, characterTrans.position.y + collider2D.size.y / 2f), Quaternion.identity);
					col.GetComponent<BulletBoss> ().DestroyBullet ();
				}
			}
			Hurt ();
		} else if (col.CompareTag (Tags.ENEMY)) {
			
			if (col.GetComponent (typeof(EnemyAI))) {
				EnemyAI enemy = col.GetComponent<EnemyAI> ();
				// Stomp test: the contact hurts unless the player's y exceeds the enemy's y plus
				// its height divided by 1.4, minus 0.1. For an enemy at y 0 with height 1.4 that
				// gives 1.0, so the player must be above 0.9. enemyHit or notDown always count as
				// a hurting contact.
				if (col.gameObject.transform.position.y + col.bounds.size.y / 1.4f >= transform.position.y + 0.1f 
					|| enemy.enemyHit || enemy.notDown) {
					// Dead enemies and those with isSermi set do no contact damage.
					if (!enemy.isDie && !enemy.isSermi) {
						Hurt ();
					}
				} else {
					if (!enemy.isDie) {
						// A stomp bounces the player: jump is pressed now and released 0.3 s
						// later.
						songokuController2D.Jump ();
						DOTween.Sequence ().AppendInterval (0.3f).AppendCallback (() => {
							songokuController2D.JumpUp ();
						});

						// The kill path follows the enemy flags: isSermiDie calls SermiDeath;
						// otherwise Death receives false when isSermi is set and true when it is
						// not.
						if (!enemy.isSermiDie) {
							if (enemy.isSermi) {
								enemy.Death (false);
							} else
								enemy.Death (true);
						} else {
							enemy.SermiDeath ();
						}
					}
				}
			}
		} else if (col.CompareTag (Tags.BULLET_FIGHTING)) {
			// Melee hitboxes hurt when their parent carries EnemyAI, or when they or their parent
			// carry BossAI.
			if (col.transform.parent != null && col.transform.parent.GetComponent (typeof(EnemyAI))) {
				Hurt ();
			} else if (col.GetComponent (typeof(BossAI)) || col.transform.parent != null && col.transform.parent.GetComponent (typeof(BossAI))) {
				Hurt ();
			}
		} else if (col.CompareTag (Tags.TRAP) || col.CompareTag(EncryptManager.decode("Nx0MXigKMRcBAQU="))) {
			if (col.transform.parent != null) {
				if (col.transform.parent.GetComponent (typeof(TrapSawDrop))) {
					var trap = col.transform.parent.GetComponent<TrapSawDrop> ();
					if (trap.pointLife != null) {
						
					}
				}
			}
			Hurt ();
		} else if (col.CompareTag (Tags.CHECK_POINT)) {
			col.GetComponent<CheckPoint> ().Action ();
			IsWin = true;
		} else if (col.CompareTag (Tags.CHECK_RELIFE)) {
			BeginPoint.Instance.checkPoint = col.gameObject.transform.GetChild (0).position;
		} else if (col.CompareTag (Tags.AREA_DEATH)) {
			// Without a reborn point the zone kills outright. With one, the player is moved there
			// at the cost of a life, unless it is the last life.
			if (col.GetComponent<AreaDeath> ().rebornPoint == null) {
				Death ();
			} else {
				if (ControllerManager.Instance.totalLife > 1) {
					characterTrans.position = col.GetComponent<AreaDeath> ().rebornPoint.position;
					ControllerManager.Instance.UpdateLife (-1, null);
					// Starts a coroutine by its encoded name and stops it by the same name after
					// one second. The renderer is then forced visible in case it was left toggled
					// off.
					StartCoroutine (EncryptManager.decode ("MwMMVwQWPwshAQE="));
					DOTween.Sequence ().AppendInterval (1f).AppendCallback (() => {
						StopCoroutine (EncryptManager.decode ("MwMMVwQWPwshAQE="));
						meshRenderer.enabled = true;
					});
				} else {
					Death ();
				}
			}
		}
	}

	IEnumerator PlayerInOut ()
	{
		while (true) {
			yield return new WaitForSeconds (0.2f);
			meshRenderer.enabled = !meshRenderer.enabled;
		}
	}

	public void SetLevel (int level)
	{
		this.level = level;
	}

	public string CurrentAnimation (string animation)
	{
		// Replaces one of two encoded placeholder tokens with "lv" plus level, trying the first
		// token before the second; with level 2 the token becomes "lv2". A name with neither token
		// comes back unchanged.
		if (animation.Contains (EncryptManager.decode ("Dxlc"))) {
			return animation.Replace (EncryptManager.decode ("Dxlc"), "lv" + level);
		} else {
			return animation.Replace (EncryptManager.decode ("Dxlf"), "lv" + level);
		}
	}

	void Update ()
	{
		if (isSaiyan || isDie) {
			return;
		}
		if (_motor.motorState == PlatformerMotor2D.MotorState.Jumping || 
			(_isJumping && (_motor.motorState == PlatformerMotor2D.MotorState.Falling || _motor.motorState == PlatformerMotor2D.MotorState.FallingFast))) {
			_isJumping = true;
			if (GetStateAnimation() != CurrentAnimation (jumpAnimation) && !isFire) {
				// A near-zero mix makes the idle-to-jump switch almost instant; the reverse mix is
				// set on landing.
				skeletonAnimation.state.Data.SetMix (CurrentAnimation (idleAnimation), CurrentAnimation (jumpAnimation), 0.001f);
				SetAnimationState (0, CurrentAnimation (jumpAnimation), true);
			}	
		} else {
			_isJumping = false;
			// A sqrMagnitude of 0.01 means any speed of at least 0.1 selects walking.
			if (_motor.velocity.sqrMagnitude >= 0.01f) {
				if (GetStateAnimation() != CurrentAnimation (walkAnimation) && !isFire && !isDie) {
					SetAnimationState (0, CurrentAnimation (walkAnimation), true);
				}
			} else if (_motor.motorState == PlatformerMotor2D.MotorState.Grounded) {
				if (GetStateAnimation() != CurrentAnimation (idleAnimation) && !isFire && !isDie) {
					skeletonAnimation.state.Data.SetMix (CurrentAnimation (jumpAnimation), CurrentAnimation (idleAnimation), 0.001f);
					SetAnimationState (0, CurrentAnimation (idleAnimation), true);
				}
			}
		}
		float movingDirection = _motor.normalizedXMovement;
		// A dead zone of 0.05 each way keeps the last facing while input is near zero.
		if (movingDirection >= 0.05f) {
			characterTrans.localScale = Vector3.one;
		} else if (movingDirection <= -0.05f) {
			Vector3 currentTransformScale = Vector3.one;
			currentTransformScale.x = -1;
			characterTrans.localScale = currentTransformScale;
		}

		// Shots need fire held, the delay passed and charges left; the shoot clip goes on track 1.
		if (isFire && Time.time >= nextFire && IsSaiyan ()) {
			nextFire = Time.time + fireRateDelay;
			SetAnimationState (1, CurrentAnimation (shootAnimation), false);
			Shoot ();
		}

		posOneWay.x = characterTrans.position.x;
		posOneWay.y = characterTrans.position.y - 0.4f;
		// Probes 0.4 units down. Standing on a ONEWAY-tagged collider parents the character to it
		// so that a moving platform carries it; anything else clears the parent.
		RaycastHit2D downColliderOneWay = Physics2D.Linecast (characterTrans.position, posOneWay, layerCollidePlatformMove);
		if (downColliderOneWay && downColliderOneWay.collider != null && downColliderOneWay.collider.CompareTag (Tags.ONEWAY)) {
			SetParent (downColliderOneWay.transform);
		} else {
			SetParent (null);
		}

		// Keyboard A starts firing on press and stops it on release; S starts a punch.
		if (Input.GetKeyDown (KeyCode.A) && !isSaiyan) {
			Fire ();
		}
		if (Input.GetKeyUp (KeyCode.A) && !isSaiyan) {
			StopFire ();
		}
		if (Input.GetKeyDown (KeyCode.S) && !isSaiyan) {
			Fighting ();
		}
	}

	public void SetParent (Transform parent)
	{
		characterTrans.parent = parent;
	}

	/// <summary>
	/// Launches with a custom jump height; ResetJump restores the height cached when the controller
	/// started.
	/// </summary>
	public void JumpPop (float jumpHeight)
	{
		songokuController2D.JumpPop (jumpHeight);
	}

	public void ResetJump ()
	{
		songokuController2D.ResetJump ();
	}
}
