/*
 * Boss projectile with two kinds of motion. Move starts a coroutine that translates the bullet
 * each physics step and mirrors the sprite. MovePath tweens the bullet along a straight line to
 * just above the player, then despawns it. Triggers with untagged objects spawn a random explosion
 * and return the bullet to the pool.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Rooster;

public class BulletBoss : BulletBase {

	private string direction;

	private Vector3[] follows = new Vector3[2];

	public void Move(bool FlipFace, float speed)
	{
		// An empty direction keeps the coroutine on its horizontal branch.
		Move(FlipFace, speed, string.Empty);
	}
	
	public void Move(bool FlipFace, float speed, string direction)
	{
		this.speed = speed;
		this.direction = direction;
		StartCoroutine(EncryptManager.decode("IRoBQgQQNAodBzgdE0s="), FlipFace);
		if(FlipFace)
		{
	    	FlipX(-1);
		}
		else
		{
			FlipX(1);
		}
	}
	
	private IEnumerator BulletBossMove(bool FlipFace)
	{	
		while(true)
		{	
			yield return new WaitForFixedUpdate();
			if(direction == string.Empty)
			{
				if(FlipFace)
				{
					bulletTrans.Translate(Vector3.right * speed * Time.deltaTime);
				}
				else
				{
					bulletTrans.Translate(Vector3.left * speed * Time.deltaTime);
				}
			}
			else if(direction == EncryptManager.decode("BwAaQA=="))
			{
				bulletTrans.Translate(Vector3.down * speed * Time.deltaTime);
			}
		}
	}
	
	public void MovePath(float speed)
	{
		this.speed = speed * 5;

		follows[0] = bulletTrans.position;
		follows[1] = ControllerManager.GetSongoku().transform.position;
		follows[1].y += 0.4f;

		// The duration is this.speed * fixedDeltaTime. For example, a speed of 2 becomes 10, and
		// with a 0.02 fixed step the path lasts 0.2 seconds.
		bulletTrans.DOPath(follows, this.speed * Time.fixedDeltaTime, PathType.Linear, PathMode.TopDown2D, 10).OnComplete (	() => {
			DG.Tweening.DOTween.Kill(bulletTrans);
		    	DestroyBullet();}).SetLookAt(-1);
	}

	public override void OnTriggerEnter2D(Collider2D col)
	{	
		if(col.CompareTag(Tags.UNTAGGED))
		{
			PoolUtils.Spawn(Constants.ExplosionArrs[UnityEngine.Random.Range(0,Constants.ExplosionArrs.Length)], bulletTrans.position, Quaternion.identity);
			// The tween is killed before despawning so it stops driving the pooled transform.
			DG.Tweening.DOTween.Kill(bulletTrans);
			DestroyBullet();
		}
	}
}
