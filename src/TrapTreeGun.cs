/*
 * Fires bullets only between Active and Deactive. These start and stop a coroutine under a decoded
 * name, which calls Attack every timeAttack seconds. Attack spawns the bullets after 0.2 s, plays
 * the attack animation and returns to idle after 0.5 s. The isPlay flag skips any attack that
 * arrives before that idle.
 */
using UnityEngine;
using System.Collections;
using Rooster;
using Holoville.HOTween;
using DG.Tweening;

public class TrapTreeGun : TrapBase
{
	[Header("Thời gian tấn công")]
	public float timeAttack;

	public string prefixAnim;

	public Transform bullet;

	public Transform gunTip;

	public AttackType attackType;

	[Header("Tốc độ đạn")]
	public float speedBullet;

	public int numberDirectionBullet;

	public float angle;

	private tk2dSpriteAnimator anim;

	private tk2dSpriteAnimator animFire;

	private bool isPlay;

	private bool checkFire;

	private bool isFire;

	public override void Active ()
	{
		isFire = true;
		StartCoroutine (EncryptManager.decode ("Nx0MXiAQAgQNHw=="));
	}

	public override void Deactive ()
	{
		isFire = false;
		StopCoroutine (EncryptManager.decode ("Nx0MXiAQAgQNHw=="));
	}

	// Use this for initialization
	void Start ()
	{
		
		anim = GetComponent<tk2dSpriteAnimator> ();
		Idle ();
	}

	// Update is called once per frame
	void Update ()
	{
		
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
			// This delayed spawn is not tied to the coroutine, so Deactive does not cancel a spawn
			// already scheduled.
			DOTween.Sequence ().AppendInterval (0.2f).AppendCallback (() => {
				if (attackType == AttackType.PhysicBulletMultiDirection) {	
					// The bullets are fanned around the trap's angle. For 3 bullets, ceil(1.5) =
					// 2, so i runs -1..1 and the angles are z+angle, z and z-angle. For 4 bullets,
					// i runs -2..1, so the extra bullet goes to the + side.
					for (int i = Mathf.CeilToInt (numberDirectionBullet / 2f) - numberDirectionBullet; i < Mathf.CeilToInt (numberDirectionBullet / 2f); i++) {
						BulletTreeGun bull = PoolUtils.Spawn<BulletTreeGun> (bullet, gunTip.position, Quaternion.Euler (new Vector3 (0, 0, itemTrans.localEulerAngles.z - i * angle)));
						bull.Move (gameObject, speedBullet, attackType);
					}
				} else if (attackType == AttackType.PhysicBulletRotation) {
					// Eight bullets at 45-degree steps from 0 to 315, ignoring the trap's own
					// rotation.
					for (int i = 0; i < 8; i++) {
						BulletTreeGun bull = PoolUtils.Spawn<BulletTreeGun> (bullet, gunTip.position, Quaternion.Euler (new Vector3 (0, 0, i * 45)));
						bull.Move (gameObject, speedBullet, attackType);
					}
                } else if (attackType == AttackType.PhysicType2)
                {
                    // This type spawns one bullet with no rotation.
                    BulletTreeGun bull = PoolUtils.Spawn<BulletTreeGun>(bullet, gunTip.position, Quaternion.identity);
                    bull.Move(gameObject, speedBullet, attackType);
                }        
				else {
					// Every other type fires a single bullet along the trap's current rotation.
					BulletTreeGun bull = PoolUtils.Spawn<BulletTreeGun> (bullet, gunTip.position, itemTrans.rotation);
					bull.Move (gameObject, speedBullet, attackType);
				}
				
			});
			anim.Play (prefixAnim + EncryptManager.decode ("PC4ZWgAHHQ=="));
			DOTween.Sequence ().AppendInterval (0.5f).AppendCallback (() => {
				Idle ();
			});

			isPlay = true;
		}

	}

	void Idle ()
	{
		isPlay = false;
		anim.Play (prefixAnim + EncryptManager.decode ("PCYJQgQ="));
	}
}
