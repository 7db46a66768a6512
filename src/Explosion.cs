/*
 * Pooled explosion effect. Each time it is enabled, it restarts its sprite animation and starts a
 * timer coroutine by name; DestroyExplosion returns the object to the pool after timeDestroy
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour {
	public float timeDestroy = 0.8f;
	private tk2dSpriteAnimator anim;
	private Transform trans;

	private void Awake()
	{
		trans = transform;
		anim = GetComponent<tk2dSpriteAnimator>();
	}

	private void OnEnable()
	{
		StartCoroutine(EncryptManager.decode("JwoeWhMLDyAWBBkdFkcMAg=="));
		if(anim != null)
		{
			anim.StopAndResetFrame();
			anim.Play();
		}
	}

	/// <summary>
	/// Stops the timer, so an explosion disabled early does not despawn itself again later.
	/// </summary>
	private void OnDisable()
	{
		StopAllCoroutines();
	}

	private IEnumerator DestroyExplosion()
	{
		yield return new WaitForSeconds(timeDestroy);
		Rooster.PoolUtils.Despawn(trans);
	}
}
