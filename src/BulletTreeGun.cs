/*
 * Tree projectile. Move sets up the physics body for the attack type, starts a movement coroutine
 * chosen by a decoded name, and always schedules a return to the pool after 2 seconds.
 */
using UnityEngine;
using System.Collections;
using Rooster;

public class BulletTreeGun : BulletBase {

	public void Move(GameObject tree, float speed, AttackType attackType)
	{		
		this.speed = speed;
		if(attackType == AttackType.Normal)
		{
			rigid2D.isKinematic = true;
			rigid2D.gravityScale = (0f);
			collider2D.isTrigger = true;
			StartCoroutine(EncryptManager.decode("IRoBQgQQOwoYEQ=="));
		}
		else if(attackType == AttackType.Physic)
		{
			rigid2D.isKinematic = false;
			rigid2D.gravityScale = (1f);
			collider2D.isTrigger = false;
			StartCoroutine(EncryptManager.decode("IRoBQgQQOwoYEQ=="));
		}
		else if(attackType == AttackType.PhysicBulletMultiDirection)
		{
			rigid2D.isKinematic = false;
			rigid2D.gravityScale = (1f);
			collider2D.isTrigger = false;
			StartCoroutine(EncryptManager.decode("IRoBQgQQOwoYEQ=="));
		}
		else if(attackType == AttackType.PhysicBulletRotation)
		{
			// The rotation type leaves the collider and rigidbody settings as they were, including
			// any left over from an earlier use of this pooled object.
			StartCoroutine(EncryptManager.decode("IRoBQgQQOwoYEQ=="));
		}
		else if(attackType == AttackType.PhysicType2)
		{
			rigid2D.isKinematic = false;
			rigid2D.gravityScale = (1f);
			collider2D.isTrigger = false;
			StartCoroutine(EncryptManager.decode("IRoBQgQQOwoYEUQ="));
		}
		PoolUtils.Despawn(bulletTrans, 2);
	}

	/// <summary>
	/// BulletMove slides down and BulletMove1 slides up, each by speed * fixedDeltaTime per physics
	/// step.
	/// </summary>
	private IEnumerator BulletMove()
	{	
		while(true)
		{	
			yield return new WaitForFixedUpdate();
			bulletTrans.Translate(Vector3.down * speed * Time.fixedDeltaTime);
		}
	}
	
	private IEnumerator BulletMove1()
	{	
		while(true)
		{	
			yield return new WaitForFixedUpdate();
			bulletTrans.Translate(Vector3.up * speed * Time.fixedDeltaTime);
		}
	}
}
