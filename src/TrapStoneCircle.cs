/*
 * Runs a coroutine under a decoded name that spawns a pooled stone at the trap's position every
 * timeSpawn seconds. Each stone is returned to the pool after timeDestroy seconds, 4 by default.
 */
using UnityEngine;
using System.Collections;
using Rooster;

public class TrapStoneCircle : TrapBase
{
	public float timeSpawn;

	[Range(0, 1)]
	public float speed;

	public float timeDestroy = 4;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine (EncryptManager.decode ("IQoKRw83BgQZGg=="));
	}

	IEnumerator BeginSpawn ()
	{
		while (true) {
			yield return new WaitForSeconds (timeSpawn);
			Rigidbody2D stone = PoolUtils.Spawn<Rigidbody2D> (EncryptManager.decode ("ODsfTxEXKzYaGxsXJkcRDw0W"), itemTrans.position, Quaternion.identity);
			// speed is used as linear drag, so a larger value slows the stone more, and 0 leaves
			// it unslowed.
			stone.drag = speed;
			PoolUtils.Despawn (stone.transform, timeDestroy);
		}
	}

	public override void Active ()
	{
	}

	public override void Deactive ()
	{
	}
}
