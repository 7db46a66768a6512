/*
 * Enemy projectile fired through Action, which stores its settings and applies the matching base
 * physics setup. Cannon and stone shots are launched once with force, torque and velocity, then
 * left to physics. Straight and follow shots start a coroutine, chosen by a decoded name, whose
 * Move loop translates them each physics step. Every shot is scheduled back to the pool after 4
 * seconds.
 */
using UnityEngine;
using System.Collections;
using Rooster;

public class BulletEnemy : BulletBase {
	/// <summary>
	/// This is separate from the base class's own shootType. This copy drives the Move dispatch,
	/// while the base copy, set by the type methods, decides despawn on contact.
	/// </summary>
	private EnemyShootType shootType;
	private bool flipFace;
	private Vector3 direction;
	private Transform enmTrans;
	private Vector3[] follows = new Vector3[2];
	
	public void Action(EnemyShootType shootType, bool FlipFace, float bulletSpeed, Transform enmTrans)
	{
		speed = bulletSpeed;
		this.shootType = shootType;
		this.flipFace = FlipFace;
		this.enmTrans = enmTrans;

		if(shootType == EnemyShootType.ShootCannon)
		{
			CannonType();
			ShootCannon();
		}
		else if(shootType == EnemyShootType.Stone)
		{
			StoneType(shootType);
			ShootStone();
		}
		else if(shootType == EnemyShootType.ShootFollow)
		{
			FollowType();
			// The direction is fixed by comparing the enemy's x with the player's x at firing
			// time, so the shot does not home in afterwards.
			if(enmTrans.position.x < ControllerManager.GetSongoku().transform.position.x){
				direction = Vector3.right;
			}
			else{
				direction = Vector3.left;
			}	
			PoolUtils.Despawn(bulletTrans, 4);
			StartCoroutine(EncryptManager.decode("LgAbSw=="));
		}
		else if(shootType == EnemyShootType.ShootStraight)
		{
			StraightType();
			StartCoroutine(EncryptManager.decode("LgAbSw=="));
		}
		PoolUtils.Despawn(bulletTrans, 4);
	}

	//straight
	void ShootStraight()
	{
		if(flipFace)
		{
			FlipX(-1);
			bulletTrans.Translate(Vector3.right * speed * Time.deltaTime);
		}
		else
		{
			FlipX(1);
			bulletTrans.Translate(Vector3.left * speed * Time.deltaTime);
		}
	}

	//cannon
	void ShootCannon()
	{
		if(flipFace)
		{
			FlipX(-1);	
			rigid2D.AddForce(new Vector2(5,40));
			rigid2D.AddTorque(80f);
			rigid2D.velocity = new Vector2(speed, 5);
		}
		else
		{
			FlipX(1);
			rigid2D.AddForce(new Vector2(-5,40));
			rigid2D.AddTorque(80f);
			rigid2D.velocity = new Vector2(-speed, 5);
		}
	}

	//stone
	void ShootStone()
	{
		if(flipFace)
		{
			FlipX(-1);
			rigid2D.AddForce(new Vector2(UnityEngine.Random.Range(3,10),40));
			rigid2D.AddTorque(80f);
			// The horizontal speed is a random float within speed ± 2, so a speed of 6 gives 4 to
			// 8, with a fixed upward 8.
			rigid2D.velocity = new Vector2(UnityEngine.Random.Range(speed-2,speed+2), 8);
		}
		else
		{
			FlipX(1);
			rigid2D.AddForce(new Vector2(UnityEngine.Random.Range(-3,-10),40));
			rigid2D.AddTorque(80f);
			rigid2D.velocity = new Vector2(-UnityEngine.Random.Range(speed-2,speed+2), 8);
		}
	}

	//follow
	void ShootFollow()
	{
		bulletTrans.Translate(direction * speed * Time.deltaTime);
	}

	private IEnumerator Move()
	{	
		while(true)
		{	
			yield return new WaitForFixedUpdate();
			switch(shootType)
			{
				case EnemyShootType.ShootStraight:
				{		
					ShootStraight();
					break;
				}
				case EnemyShootType.ShootFollow:
				{
						ShootFollow();
						break;
				}
			}
		}
	}

}
