/*
 * Cannon projectile. For left or right attacks, Move makes the body a kinematic trigger and starts
 * a coroutine, chosen by a decoded name, that slides the bullet each physics step. Every call
 * schedules a return to the pool after 2 seconds.
 */
using UnityEngine;
using System.Collections;
using Rooster;

public class BulletCannonGun : BulletBase {

	public void Move(GameObject tree, float speed, CannonAttackType attackType)
	{		
		this.speed = speed;
		if(attackType == CannonAttackType.BulletLeft)
		{
			rigid2D.isKinematic = true;
			rigid2D.gravityScale = (0f);
			collider2D.isTrigger = true;
			StartCoroutine(EncryptManager.decode("IRoBQgQQOwoYEQ=="));
		}
		else if(attackType == CannonAttackType.BulletRight)
		{
			rigid2D.isKinematic = true;
			rigid2D.gravityScale = (0f);
			collider2D.isTrigger = true;
			StartCoroutine(EncryptManager.decode("IRoBQgQQOwoYEUQ="));
		}
		PoolUtils.Despawn(bulletTrans, 2);
	}
	
	private IEnumerator BulletMove()
	{	
		while(true)
		{	
			yield return new WaitForFixedUpdate();
			// Each fixed step moves the bullet by speed * fixedDeltaTime, for example 10 * 0.02 =
			// 0.2 units.
			bulletTrans.Translate(Vector3.left * speed * Time.fixedDeltaTime);
		}
	}
	
	private IEnumerator BulletMove1()
	{	
		while(true)
		{	
			yield return new WaitForFixedUpdate();
			bulletTrans.Translate(Vector3.right * speed * Time.fixedDeltaTime);
		}
	}
}
