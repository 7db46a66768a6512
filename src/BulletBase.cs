/*
 * Base for pooled 2D projectiles. Awake caches the transform, the starting scale, the collider and
 * the rigidbody. One of the four type methods must then run to make the body either a kinematic
 * trigger (straight, follow) or a solid body under gravity (cannon, stone). Subclasses move the
 * bullet and call DestroyBullet, which hands it back to the pool now or after a delay. Contacts
 * with untagged objects or the death area, and triggers from player bullets, return it to the pool
 * unless its type is Stone.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using Rooster;

public class BulletBase : MonoBehaviour {
	[HideInInspector]
	public Transform bulletTrans;
	[HideInInspector]
	public float speed;

	protected Collider2D collider2D;
	protected Rigidbody2D rigid2D;
	/// <summary>
	/// Captured in Awake. FlipX rewrites only its x, so y and z always come from the prefab's
	/// starting scale.
	/// </summary>
	private Vector3 currentScale;
	private EnemyShootType shootType;
	
	private void Awake()
	{
		bulletTrans = transform;
		currentScale = bulletTrans.localScale;
		collider2D = GetComponent<Collider2D>();
		rigid2D = GetComponent<Rigidbody2D>();
	}

	public void StraightType()
	{	
		collider2D.isTrigger = true;
		rigid2D.gravityScale = (0f);
		rigid2D.isKinematic = true;
		shootType = EnemyShootType.ShootStraight;
	}

	public void CannonType()
	{	
		collider2D.isTrigger = false;
		rigid2D.gravityScale = (1f);
		rigid2D.isKinematic = false;
		shootType = EnemyShootType.ShootCannon;
	}

	public void StoneType(EnemyShootType shootType)
	{	
		collider2D.isTrigger = false;
		rigid2D.gravityScale = (1f);
		rigid2D.isKinematic = false;
		// Each type sets shootType; Stone bullets then survive hitting obstacles and rely on the
		// timed despawn.
		this.shootType = shootType;
	}

	public void FollowType(){	
		collider2D.isTrigger = true;
		rigid2D.gravityScale = 0f;
		rigid2D.isKinematic = true;
		shootType = EnemyShootType.ShootFollow;
	}

	public virtual void OnEnable(){}
	public virtual void OnDisable(){}

	/// <summary>
	/// Negates the current x scale, so two calls cancel out. Unlike FlipX, it keeps whatever scale
	/// the bullet has now.
	/// </summary>
	public void FlipFace()
	{
		Vector3 scaleTmp = bulletTrans.localScale;
		scaleTmp.x *= -1;
		bulletTrans.localScale = scaleTmp;
	}
	
	public void FlipX(float value)
	{
		currentScale.x = value;
		bulletTrans.localScale = currentScale;
	}
	
	public void DestroyBullet()
	{	
		PoolUtils.Despawn(bulletTrans);
	}
	
	public void DestroyBullet(float time)
	{
		PoolUtils.Despawn(bulletTrans, time);
	}
	
	public virtual void OnCollisionEnter2D(Collision2D col)
	{
		if(col.collider.CompareTag(Tags.UNTAGGED) || col.collider.CompareTag(Tags.AREA_DEATH))
		{
			if(shootType != EnemyShootType.Stone)
				DestroyBullet();
		}
	}
	
	public virtual void OnTriggerEnter2D(Collider2D col)
	{
		if(col.CompareTag(Tags.UNTAGGED) || col.CompareTag(Tags.BULLET_PLAYER) || col.CompareTag(Tags.AREA_DEATH))
		{
			if(shootType != EnemyShootType.Stone)
				DestroyBullet();
		}
	}
	
	public virtual void OnTriggerExit2D(Collider2D col){}
}
