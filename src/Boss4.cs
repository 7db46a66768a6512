/*
 * Drives a boss enemy that moves between waypoints, turns toward the player, fires tweened shots,
 * drops beams on a timer and reacts to player hits. Start launches three coroutines by decoded
 * name. Move and MoveDown each count down a shared counter. When the counter reaches zero, the
 * tween callback stops one coroutine, starts another by decoded name and refills the other
 * counter. Hurt lowers HP, and Death ends the level through EndGame, which kills every tween and
 * coroutine before a fresh two-second sequence shows the finish popup.
 */
using DG.Tweening;
using Rooster;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss4 : EnemyBase
{
	[SpineAnimation]
	[Header("Danh sách animation")]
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
	public List<Transform> points;
	public List<Transform> pointDowns;
	public List<Transform> pointGrass;
	public List<Transform> pointBeam;
	public Transform gunTip;
	public float fireRate;
	public float timeSpawnBeam;
	public int numberStar;
	private float maxHP;
	private bool isHurt;
	private bool isDie;
	public int numberShoot = 4;

	/// <summary>
	/// Counts down once per arrival in Move; MoveDown refills it to 5.
	/// </summary>
	private int numberTop = 6;
	private int numberDown = 2;
	// Use this for initialization
	void Start()
	{
		// Captured before any damage so BossHP can show current HP against the starting value.
		maxHP = HP;
		DeactiveMotorPlatform();
		StartCoroutine(EncryptManager.decode("LgAbSw=="));
		StartCoroutine(EncryptManager.decode("IAcITQogHxcLFwEbCkAzAAAKFhs="));
		StartCoroutine(EncryptManager.decode("MB8MWQwmEwQD"));
	}
	IEnumerator SpawmBeam()
	{
		while (true)
		{
			yield return new WaitForSeconds(timeSpawnBeam);
			// LimitBeam is level-wide state: a beam spawns only while fewer than 3 are counted,
			// and this loop only ever adds to it.
			if (LevelManager.Instance.LimitBeam < 3)
			{
				
				// With pointBeam[0] at x=-4 and pointBeam[1] at x=4, the beam lands anywhere in
				// [-4, 4], raised by half the boss collider height.
				float point = Random.Range(pointBeam[0].position.x, pointBeam[1].position.x);
				PoolUtils.Spawn(EncryptManager.decode("OC0ITww5"), new Vector3(point, pointBeam[0].position.y + collider2D.size.y / 2), Quaternion.identity);
				LevelManager.Instance.LimitBeam += 1;
			}
		}
	}
	IEnumerator Move()
	{
		while (true)
		{
			// The int overload of Random.Range excludes its upper bound, so the pause is 3, 4 or 5
			// seconds before each 2-second move.
			yield return new WaitForSeconds(Random.Range(3, 6));
			var p = points[Random.Range(0, points.Count)];
			enemyTrans.DOMove(p.position, 2).OnComplete(() =>
			{
				Shoot();
				// Runs only when a move tween completes, so EndGame's KillAll stops this countdown
				// too.
				numberTop--;
				if (numberTop == 0)
				{
					StopCoroutine(EncryptManager.decode("LgAbSw=="));
					StartCoroutine(EncryptManager.decode("LgAbSyULAQs="));
					numberDown = 2;
				}
			});
		}
	}
	IEnumerator MoveDown()
	{
		while (true)
		{
			yield return new WaitForSeconds(Random.Range(3, 6));
			var p = pointDowns[Random.Range(0, pointDowns.Count)];
			enemyTrans.DOMove(p.position, 2).OnComplete(() =>
			{
				Shoot1();
				numberDown--;
				if (numberDown == 0)
				{
					StopCoroutine(EncryptManager.decode("LgAbSyULAQs="));
					StartCoroutine(EncryptManager.decode("LgAbSw=="));
					numberTop = 5;
				}
			});
		}
	}
	IEnumerator CheckDirectionPlayer()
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
	void Shoot()
	{
		for (var i = 0; i < 2; i++)
		{
			// Delays are 0.5 s and 1.0 s for i = 0 and 1, giving two shots; each callback spawns
			// its own bullet, so the closures don't share one.
			DOTween.Sequence().AppendInterval(i * 0.5f + 0.5f).AppendCallback(() =>
			{
				SetAnimationState(1, fireAnimation, false);
				var bullet = PoolUtils.Spawn<BulletBoss>(EncryptManager.decode("OC0YQg0BAjgsGwYBUA=="), gunTip.position, Quaternion.identity);
				// The target is read when the shot fires, so the bullet flies to where the player
				// was then. A larger bulletSpeed means a slower tween: bulletSpeed 10 with a 0.02
				// fixedDeltaTime gives 1 second.
				bullet.transform.DOMove(new Vector3(ControllerManager.GetSongoku().transform.position.x, ControllerManager.GetSongoku().transform.position.y + 0.2f), bulletSpeed * 5 * Time.fixedDeltaTime).OnComplete(() =>
				{
                    PoolUtils.Spawn(EncryptManager.decode("OCoLSAQHAjgoHQcXVw=="), bullet.transform.position, Quaternion.identity);
					bullet.DestroyBullet();
				});
			});
		}
	}
	void Shoot1()
	{
		SetAnimationState(1, fireAnimation, false);
		var bulletRight = PoolUtils.Spawn<BulletBoss>(EncryptManager.decode("OC0YQg0BAjgsGwYBVg=="), pointGrass[0].position, Quaternion.identity);
		bulletRight.Move(true, bulletSpeed);
		var bulletLeft = PoolUtils.Spawn<BulletBoss>(EncryptManager.decode("OC0YQg0BAjgsGwYBVg=="), pointGrass[1].position, Quaternion.identity);
		bulletLeft.Move(false, bulletSpeed);
	}
	private void FlipLeft()
	{
		FlipFaceAsisX(false);
		// Mirrors the muzzle to the facing side while keeping its height.
		gunTip.localPosition = new Vector3(-1.03f,gunTip.localPosition.y);
	}

	private void FlipRight()
	{
		FlipFaceAsisX(true);
		gunTip.localPosition = new Vector3(1.03f, gunTip.localPosition.y);
	}

	void Hurt()
	{
		// isHurt makes the boss ignore further hits for 0.5 s after one lands.
		if (!isHurt)
		{
            SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyRhQWAg=="));
			isHurt = true;
			SetAnimationState(1, hitAnimation, false);
			DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
			{
				isHurt = false;
			});
			// With HP 100 and attack 30, one hit leaves 70, and the bar shows 70 of 100.
			HP -= ControllerManager.GetSongoku().attack;
			if (HP <= 0)
			{
				BossHP.Instance.Show(HP,maxHP);
				Death();
			}
			else
			{
				BossHP.Instance.Show(HP,maxHP);
			}
		}
	}
	void Death()
	{
		if(!isDie)
		{
			// Clears every BulletBoss in the scene so no shot outlives the boss.
			var bullets = FindObjectsOfType<BulletBoss>();
			if (bullets.Length > 0)
			{
				for (int i = 0; i < bullets.Length; i++)
				{
					PoolUtils.Despawn(bullets[i].transform);
				}
			}
			isDie = true;
			SetAnimationState(0, deathAnimation, false);
			ActiveMotorPlatform();
			EndGame();
			// Built after EndGame's KillAll, so this sequence survives and shows the popup two
			// seconds later before destroying the boss.
			DOTween.Sequence().AppendInterval(2.0f).AppendCallback(() =>
			{
				UIMainManager.Instance.ShowPopupFinishBoss(numberStar);
				Destroy(gameObject);
			});
		}

	}
	public override void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag(Tags.BOX_FIGHTING))
		{
			PoolUtils.Spawn<BulletBoss>(EncryptManager.decode("OCoLSAQHAjgoHQcXVw=="), new Vector3(enemyTrans.position.x,enemyTrans.position.y + collider2D.size.y / 2), Quaternion.identity);
			Hurt();
		}

		else if (col.CompareTag(Tags.BULLET_PLAYER))
		{
            PoolUtils.Spawn<BulletBoss>(EncryptManager.decode("OCoLSAQHAjgoHQcXVw=="), new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2), Quaternion.identity);
            // Player bullets go back to the pool; melee hits leave the collider in place.
            PoolUtils.Despawn(col.transform);
			Hurt();
		}
	}
	public void EndGame()
	{
		// The false argument kills tweens without completing them, so pending callbacks such as
		// bullet impacts never run.
		DOTween.KillAll(false);
		StopAllCoroutines();
		ControllerManager.Instance.EndLevel();
	}
}
