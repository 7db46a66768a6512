/*
 * Player-side projectile with a child Targetable. Start registers detection callbacks that tell a
 * BossAI on the detecting tracker when this bullet enters or leaves its range. Move sets a
 * direction sign and a speed, mirrors the sprite, starts a movement coroutine by decoded name and
 * schedules a despawn after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using Rooster;

public class BulletKame : BulletBase {
	private float direction;
	private PathologicalGames.Targetable target;

	void Start()
	{
		target = GetComponentInChildren<Targetable>();
		target.AddOnDetectedDelegate(OnDetected);
		target.AddOnNotDetectedDelegate(OnNotDetected);
	}

	void OnNotDetected(TargetTracker source){
		//player is null
		if(source.GetComponent(typeof(BossAI))){
			source.GetComponent<BossAI>().OnNotDetectedPlayer(gameObject);
		}
	}

	void OnDetected(TargetTracker source){
		//player not null
		if(source.GetComponent(typeof(BossAI))){
			source.GetComponent<BossAI>().OnDetectedPlayer(gameObject);
		}
	}

	public void Move(float flipFace, float bulletSpeed)
	{
		speed = bulletSpeed;
		direction = flipFace;
		// A negative flipFace means leftward. Zero or positive counts as rightward, both here and
		// in BulletMove.
		if(flipFace < 0)
		{	
			FlipX(-1);
		}
		else
		{	
			FlipX(1);
		}
		
		StartCoroutine(EncryptManager.decode("IRoBQgQQOwoYEQ=="));
		PoolUtils.Despawn(bulletTrans, 1.5f);

	}
	
	private IEnumerator BulletMove()
	{
		while(true)
		{
			yield return new WaitForFixedUpdate();
			if(direction < 0)
			{
				bulletTrans.Translate(Vector3.left * speed * Time.fixedDeltaTime);
			}
			else
			{
				bulletTrans.Translate(Vector3.right * speed * Time.fixedDeltaTime);
			}
		}
	}

	public override void OnTriggerEnter2D(Collider2D col)
	{	
		print(col.gameObject.layer + EncryptManager.decode("Q09NDkE=") + col.name + EncryptManager.decode("Q09NDkFEVkU=") + EncryptManager.decode("Q08dQRJZVg==") + col.gameObject.transform.position);
		// Despawns on a decoded tag, or on a decoded layer when the other object lacks a second
		// decoded tag. The print above logs each hit.
		if(col.tag == EncryptManager.decode("IAcYQAo=") || (col.gameObject.layer == LayerMask.NameToLayer(EncryptManager.decode("MBsMWggHViAAAhwACkAOCQ8H")) && col.gameObject.tag != EncryptManager.decode("ChsIQyMLDg==")))
		{			
			DestroyBullet();
		}
	}
}
