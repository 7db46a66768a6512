/*
 * Runs a boss fight as a fixed loop of six attack phases: ActionStand1, ActionStand3, ActionFly1,
 * ActionFly2, ActionFly3, ActionStand2, then ActionStand1 again. Each phase moves the boss to the
 * next point returned by GetTempStand and schedules numberShoot DOTween-delayed shots. The shot
 * callback that brings the shared counter indexCheck up to numberShoot resets it to zero and
 * starts the next phase. Player hits arrive through OnTriggerEnter2D and Hurt. When HP reaches
 * zero, Death clears bullets, stops every tween and coroutine through EndGame, and shows the
 * finish popup two seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Rooster;

public class Boss5 : EnemyBase
{
	[Header("Danh sách animation")]
	[SpineAnimation]
	public string fireAnimation;

	[SpineAnimation]
	public string walkAnimation;

	[SpineAnimation]
	public string jumpAnimation;

	[SpineAnimation]
	public string idleAnimation;

	[SpineAnimation]
	public string deathAnimation;

	[SpineAnimation]
	public string hitAnimation;

	[SpineAnimation]
	public string defiantAnimation;

	[Header("Cấu hình boss")]
	public Transform stand1;

	public Transform stand2;

	public Transform stand3;

	public Transform fly1;

	public Transform fly2;

	public Transform fly3;

	public Transform bullet_point;

	public GameObject FireBoss;

	public Transform gunTip;

	public float fireRate;

	public float timeSpawnBeam;

	public int numberStar;

	public List<EnemyAI> enemies;

	public Transform standSpawn;

	public int numberShoot = 4;

	public int timeShootFollow = 4;

	/// <summary>
	/// Counts shots in the current phase and is shared by all phases. When it equals numberShoot it
	/// is reset to 0, and that is what hands control to the next phase.
	/// </summary>
	private int indexCheck;

	/// <summary>
	/// Point the boss currently occupies; only GetTempStand advances it.
	/// </summary>
	private Transform tempStand;

	/// <summary>
	/// HP captured at Start, used as the full value of the boss health bar.
	/// </summary>
	private float maxHP;

	/// <summary>
	/// True for 0.5 s after a counted hit; hits in that window are ignored.
	/// </summary>
	private bool isHurt;

	/// <summary>
	/// Keeps Death from running more than once.
	/// </summary>
	private bool isDie;

	/// <summary>
	/// Pooled bullet names used by the phases: skill1 for the straight shots of ActionStand1 and
	/// ActionStand3, skill2 for horizontal shots, skill3 and skill4 for curved shots.
	/// </summary>
	private string skill1 = EncryptManager.decode("OC0YQg0BAicBBwYvM0sECRUS");

	private string skill2 = EncryptManager.decode("OC0YQg0BAjgsGwYBVw==");

	private string skill3 = EncryptManager.decode("OC0YQg0BAjgsGwYBUA==");

	private string skill4 = EncryptManager.decode("OC0YQg0BAjgsGwYBUw==");

	private void Start()
	{
		// ActionStand1 reads tempStand directly without advancing it, so it must be set before the
		// call below.
		tempStand = stand1;
		maxHP = HP;
		DeactiveMotorPlatform();
		// Starts two coroutines by the names EncryptManager.decode returns; they run until EndGame
		// stops all coroutines.
		StartCoroutine(EncryptManager.decode("IAcITQogHxcLFwEbCkAzAAAKFhs="));
		StartCoroutine(EncryptManager.decode("MB8MWQwmEwQD"));
		ActionStand1();
		SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyRgAMFw=="));
	}

	/// <summary>
	/// Every timeSpawnBeam seconds, spawns one pooled object at a random x between stand1 and
	/// stand3, lifted half the collider height above stand1. It skips the spawn while
	/// LevelManager.LimitBeam is already 3 or more, and each spawn raises that count by one.
	/// </summary>
	private IEnumerator SpawmBeam()
	{
		while (true)
		{
			yield return new WaitForSeconds(timeSpawnBeam);
			if (SingletonGame<LevelManager>.Instance.LimitBeam < 3)
			{
				float point = UnityEngine.Random.Range(stand1.position.x, stand3.position.x);
				PoolUtils.Spawn(EncryptManager.decode("OC0ITww5"), new Vector3(point, stand1.position.y + collider2D.size.y / 2f), Quaternion.identity);
				SingletonGame<LevelManager>.Instance.LimitBeam++;
			}
		}
	}

	/// <summary>
	/// Each physics step turns the boss toward the player while the player is alive; an equal x
	/// counts as left. Straight shots read FlipFace and gunTip, so their direction follows this.
	/// </summary>
	private IEnumerator CheckDirectionPlayer()
	{
		while (true)
		{
			yield return new WaitForFixedUpdate();
			if (!ControllerManager.GetSongoku().isDie)
			{
				if (enemyTrans.position.x < ControllerManager.GetSongoku().transform.position.x)
				{
					FlipRight();
				}
				else
				{
					FlipLeft();
				}
			}
		}
	}

	/// <summary>
	/// Advances tempStand along stand1, stand3, fly1, fly2, fly3, stand2 and back to stand1, then
	/// returns it. Null restarts at stand1, and a transform outside this list is returned
	/// unchanged. Every phase except ActionStand1 calls it once, which keeps each phase on its own
	/// point.
	/// </summary>
	private Transform GetTempStand()
	{
		if (tempStand == null)
		{
			tempStand = stand1;
		}
		else if (tempStand == stand1)
		{
			tempStand = stand3;
		}
		else if (tempStand == stand3)
		{
			tempStand = fly1;
		}
		else if (tempStand == fly1)
		{
			tempStand = fly2;
		}
		else if (tempStand == fly2)
		{
			tempStand = fly3;
		}
		else if (tempStand == fly3)
		{
			tempStand = stand2;
		}
		else if (tempStand == stand2)
		{
			tempStand = stand1;
		}
		return tempStand;
	}

	/// <summary>
	/// Places the boss at tempStand with no tween, then fires numberShoot straight shots at
	/// fireRate, 2×fireRate and so on. With numberShoot 4 and fireRate 0.5, shots fall at 0.5, 1,
	/// 1.5 and 2 s, and the fourth starts ActionStand3. If numberShoot is 0, no shot is scheduled
	/// and the phase loop stops.
	/// </summary>
	public void ActionStand1()
	{
		enemyTrans.position = tempStand.position;
		for (int a = 1; a <= numberShoot; a++)
		{
			DOTween.Sequence().AppendInterval(fireRate * a).AppendCallback(delegate
			{
				SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyTxUQFwYF"));
				SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
				SetAnimationState(1, fireAnimation, false);
				BulletBoss bulletBoss = PoolUtils.Spawn<BulletBoss>(skill1, gunTip.position, Quaternion.identity);
				// FlipFace is read when the shot fires, not when it is scheduled.
				bulletBoss.Move(FlipFace, bulletSpeed);
				indexCheck++;
				if (indexCheck == numberShoot)
				{
					indexCheck = 0;
					ActionStand3();
				}
			});
		}
	}

	public void ActionStand3()
	{
		// Waits 1 s, then jumps straight to the next point, which is stand3 after stand1.
		DOTween.Sequence().AppendInterval(1f).AppendCallback(delegate
		{
			enemyTrans.position = GetTempStand().position;
			for (int a = 1; a <= numberShoot; a++)
			{
				DOTween.Sequence().AppendInterval(fireRate * a).AppendCallback(delegate
				{
					SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyTxUQFwYF"));
					SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
					SetAnimationState(1, fireAnimation, false);
					BulletBoss bulletBoss = PoolUtils.Spawn<BulletBoss>(skill1, gunTip.position, Quaternion.identity);
					bulletBoss.Move(FlipFace, bulletSpeed);
					indexCheck++;
					if (indexCheck == numberShoot)
					{
						indexCheck = 0;
						ActionFly1();
					}
				});
			}
		});
	}

	public void ActionFly1()
	{
		// After a 1 s delay, glides in 0.5 s to the next point. It then fires two streams at the
		// same times: one from 1.5 units above stand1 moving with false, one from above stand3
		// moving with true. Only the second stream counts toward indexCheck, so the phase ends
		// after numberShoot pairs.
		Vector3[] paths = new Vector3[2];
		paths[0] = enemyTrans.position;
		paths[1] = GetTempStand().position;
		enemyTrans.DOPath(paths, 0.5f, PathType.Linear, PathMode.Ignore, 10, Color.green).SetDelay(1f).SetEase(Ease.Linear)
			.OnComplete(delegate
			{
				for (int a = 1; a <= numberShoot; a++)
				{
					DOTween.Sequence().AppendInterval(fireRate * a).AppendCallback(delegate
					{
						SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyTxUQFwYF"));
						SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
						SetAnimationState(1, fireAnimation, false);
						BulletBoss bulletBoss = PoolUtils.Spawn<BulletBoss>(skill2, new Vector3(stand1.position.x, stand1.position.y + 1.5f), Quaternion.identity);
						bulletBoss.Move(false, bulletSpeed);
					});
				}
				for (int b = 1; b <= numberShoot; b++)
				{
					DOTween.Sequence().AppendInterval(fireRate * b).AppendCallback(delegate
					{
						SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
						SetAnimationState(1, fireAnimation, false);
						BulletBoss bulletBoss = PoolUtils.Spawn<BulletBoss>(skill2, new Vector3(stand3.position.x, stand3.position.y + 1.5f), Quaternion.identity);
						bulletBoss.Move(true, bulletSpeed);
						indexCheck++;
						if (indexCheck == numberShoot)
						{
							indexCheck = 0;
							ActionFly2();
						}
					});
				}
				// Spawns one random entry of enemies at standSpawn only when no EnemyAI is in the
				// scene; enemies must hold at least one entry for the index to be valid.
				if (!FindObjectOfType<EnemyAI>())
				{
					PoolUtils.Spawn(enemies[UnityEngine.Random.Range(0, enemies.Count)].transform, standSpawn.position, Quaternion.identity);
				}
			});
	}

	public void ActionFly2()
	{
		Vector3[] paths = new Vector3[2];
		paths[0] = enemyTrans.position;
		paths[1] = GetTempStand().position;
		FireBoss.SetActive(true);
		enemyTrans.DOPath(paths, 1f, PathType.Linear, PathMode.Ignore, 10, Color.green).SetDelay(1f).SetEase(Ease.Linear)
			.OnComplete(delegate
			{
				for (int a = 1; a <= numberShoot; a++)
				{
					DOTween.Sequence().AppendInterval(fireRate * a).AppendCallback(delegate
					{
						SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyTxUQFwYF"));
						SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
						SetAnimationState(1, fireAnimation, false);
						BulletBoss bulletBoss = PoolUtils.Spawn<BulletBoss>(skill3, gunTip.position, Quaternion.identity);
						bulletBoss.transform.localScale = Vector3.one * 2f;
						Vector3[] pathsBullet = new Vector3[3]
						{
							bulletBoss.transform.position,
							bullet_point.position,
							ControllerManager.GetSongoku().transform.position
						};
						// The bullet, doubled in size above, follows a Catmull-Rom curve from the
						// gun through bullet_point to where the player stood at the moment of
						// firing, so later player movement is not followed. Its duration is
						// bulletSpeed × timeShootFollow × fixedDeltaTime, e.g. 10 × 4 × 0.02 = 0.8
						// s. At the end a pooled object is spawned at the bullet and the bullet is
						// removed.
						bulletBoss.transform.DOPath(pathsBullet, bulletSpeed * timeShootFollow * Time.fixedDeltaTime, PathType.CatmullRom, PathMode.TopDown2D).SetEase(Ease.Linear)
							.OnComplete(delegate
							{
								PoolUtils.Spawn(EncryptManager.decode("OCoLSAQHAjgoHQcXVw=="), bulletBoss.transform.position, Quaternion.identity);
								bulletBoss.DestroyBullet();
							})
							.SetLookAt(-1f);
						indexCheck++;
						if (indexCheck == numberShoot)
						{
							indexCheck = 0;
							ActionFly3();
						}
					});
				}
			});
	}

	/// <summary>
	/// Same flow as ActionFly2 but with skill4 bullets, and it leads to ActionStand2.
	/// </summary>
	public void ActionFly3()
	{
		Vector3[] paths = new Vector3[2];
		paths[0] = enemyTrans.position;
		paths[1] = GetTempStand().position;
		FireBoss.SetActive(true);
		enemyTrans.DOPath(paths, 1f, PathType.Linear, PathMode.Ignore, 10, Color.green).SetDelay(1f).SetEase(Ease.Linear)
			.OnComplete(delegate
			{
				for (int a = 1; a <= numberShoot; a++)
				{
					DOTween.Sequence().AppendInterval(fireRate * a).AppendCallback(delegate
					{
						SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyTxUQFwYF"));
						SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
						SetAnimationState(1, fireAnimation, false);
						BulletBoss bulletBoss = PoolUtils.Spawn<BulletBoss>(skill4, gunTip.position, Quaternion.identity);
						bulletBoss.transform.localScale = Vector3.one * 2f;
						Vector3[] pathsBullet = new Vector3[3]
						{
							bulletBoss.transform.position,
							bullet_point.position,
							ControllerManager.GetSongoku().transform.position
						};
						bulletBoss.transform.DOPath(pathsBullet, bulletSpeed * timeShootFollow * Time.fixedDeltaTime, PathType.CatmullRom, PathMode.TopDown2D).SetEase(Ease.Linear)
							.OnComplete(delegate
							{
								PoolUtils.Spawn(EncryptManager.decode("OCoLSAQHAjgoHQcXVw=="), bulletBoss.transform.position, Quaternion.identity);
								bulletBoss.DestroyBullet();
							})
							.SetLookAt(-1f);
						indexCheck++;
						if (indexCheck == numberShoot)
						{
							indexCheck = 0;
							ActionStand2();
						}
					});
				}
			});
	}

	public void ActionStand2()
	{
		Vector3[] paths = new Vector3[2];
		paths[0] = enemyTrans.position;
		paths[1] = GetTempStand().position;
		FireBoss.SetActive(true);
		// Glides to stand2, shakes the camera and fires one skill2 bullet each way from the gun.
		// It then sends numberShoot curved shots that leave from fly1 or fly3 rather than from the
		// gun.
		enemyTrans.DOPath(paths, 0.5f, PathType.Linear, PathMode.Ignore, 10, Color.green).SetDelay(1f).SetEase(Ease.Linear)
			.OnComplete(delegate
			{
				SingletonGame<SmoothFollow>.Instance.ShakeCamera(0.5f);
				SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyTxUQFwYF"));
				SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
				SetAnimationState(1, fireAnimation, false);
				BulletBoss bulletRight = PoolUtils.Spawn<BulletBoss>(skill2, gunTip.position, Quaternion.identity);
				bulletRight.Move(true, bulletSpeed);
				BulletBoss bulletLeft = PoolUtils.Spawn<BulletBoss>(skill2, gunTip.position, Quaternion.identity);
				bulletLeft.Move(false, bulletSpeed);
				Vector3[] flyPoints = new Vector3[2]
				{
					fly1.position,
					fly3.position
				};
				for (int a = 1; a <= numberShoot; a++)
				{
					// The start point is drawn while scheduling, once per shot. Each callback
					// keeps its own pos because the variable is declared inside the loop.
					Vector3 pos = flyPoints[UnityEngine.Random.Range(0, flyPoints.Length)];
					DOTween.Sequence().AppendInterval(fireRate * a).AppendCallback(delegate
					{
						SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
						SetAnimationState(1, fireAnimation, false);
						BulletBoss bulletBoss = PoolUtils.Spawn<BulletBoss>(skill4, pos, Quaternion.identity);
						Vector3[] pathsBullet = new Vector3[3]
						{
							bulletBoss.transform.position,
							bullet_point.position,
							ControllerManager.GetSongoku().transform.position
						};
						bulletBoss.transform.DOPath(pathsBullet, bulletSpeed * timeShootFollow * Time.fixedDeltaTime, PathType.CatmullRom, PathMode.TopDown2D).SetEase(Ease.Linear)
							.OnComplete(delegate
							{
								PoolUtils.Spawn(EncryptManager.decode("OCoLSAQHAjgoHQcXVw=="), bulletBoss.transform.position, Quaternion.identity);
								bulletBoss.DestroyBullet();
							})
							.SetLookAt(-1f);
						indexCheck++;
						if (indexCheck == numberShoot)
						{
							indexCheck = 0;
							// Moves tempStand from stand2 to stand1, because ActionStand1 uses
							// tempStand as it is.
							GetTempStand();
							ActionStand1();
						}
					});
				}
			});
	}

	private void FlipLeft()
	{
		FlipFaceAsisX(false);
		// Mirrors the gun tip to the side the boss faces and keeps its height; straight shots
		// spawn from this point.
		gunTip.localPosition = new Vector3(-0.51f, gunTip.localPosition.y);
	}

	private void FlipRight()
	{
		FlipFaceAsisX(true);
		gunTip.localPosition = new Vector3(0.51f, gunTip.localPosition.y);
	}

	/// <summary>
	/// Counts at most one hit per 0.5 s: subtracts the player's attack from HP, updates the health
	/// bar, and calls Death once HP is zero or below. For example, with HP 100 and attack 30, four
	/// counted hits leave -20 and trigger Death.
	/// </summary>
	private void Hurt()
	{
		if (!isHurt)
		{
			SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyRhQWAg=="));
			isHurt = true;
			SetAnimationState(1, hitAnimation, false);
			DOTween.Sequence().AppendInterval(0.5f).AppendCallback(delegate
			{
				isHurt = false;
			});
			HP -= ControllerManager.GetSongoku().attack;
			if (HP <= 0f)
			{
				SingletonGame<BossHP>.Instance.Show(HP, maxHP);
				Death();
			}
			else
			{
				SingletonGame<BossHP>.Instance.Show(HP, maxHP);
			}
		}
	}

	private void Death()
	{
		if (!isDie)
		{
			// Despawns every BulletBoss in the scene, including the hit effects that
			// OnTriggerEnter2D spawns as BulletBoss.
			BulletBoss[] bullets = FindObjectsOfType<BulletBoss>();
			if (bullets.Length > 0)
			{
				for (int a = 0; a < bullets.Length; a++)
				{
					PoolUtils.Despawn(bullets[a].transform);
				}
			}
			isDie = true;
			SetAnimationState(0, deathAnimation, false);
			ActiveMotorPlatform();
			// EndGame kills all tweens. The 2 s sequence below is created after that call, so it
			// still runs.
			EndGame();
			DOTween.Sequence().AppendInterval(2f).AppendCallback(delegate
			{
				SingletonGame<UIMainManager>.Instance.ShowPopupFinishBoss(numberStar);
				Destroy(gameObject);
			});
		}
	}

	/// <summary>
	/// Melee boxes and player bullets both spawn an effect at the boss's mid-height and call Hurt;
	/// a player bullet is also returned to its pool. The effect spawns even when Hurt ignores the
	/// hit.
	/// </summary>
	public override void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag(Tags.BOX_FIGHTING))
		{
			PoolUtils.Spawn<BulletBoss>(EncryptManager.decode("OCoLSAQHAjgoHQcXVw=="), new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2f), Quaternion.identity);
			Hurt();
		}
		else if (col.CompareTag(Tags.BULLET_PLAYER))
		{
			PoolUtils.Spawn<BulletBoss>(EncryptManager.decode("OCoLSAQHAjgoHQcXVw=="), new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2f), Quaternion.identity);
			PoolUtils.Despawn(col.transform);
			Hurt();
		}
	}

	public void EndGame()
	{
		// Killing every tween without completing it drops pending shot callbacks, so no bullet
		// spawns and no phase starts after death.
		DOTween.KillAll(false);
		StopAllCoroutines();
		SingletonGame<ControllerManager>.Instance.EndLevel();
	}
}
