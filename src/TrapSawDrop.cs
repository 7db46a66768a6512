/*
 * If drop is set, starts a polling coroutine under a decoded name. Every 0.05 s it linecasts from
 * pointBegin to pointEnd against layerMask, and on the first hit it drops the saw.
 */
using System.Collections;
using UnityEngine;

public class TrapSawDrop : TrapBase
{
	public bool drop;

	public bool usePhysic;

	public Transform pointBegin;

	public Transform pointEnd;

	public Transform pointLife;

	public LayerMask layerMask;

	// Use this for initialization
	void Start ()
	{
		if (drop) {
			StartCoroutine (EncryptManager.decode ("IA4eWjIQFxca"));
		}
	}

	IEnumerator CastStart ()
	{
		while (true) {
			yield return new WaitForSeconds (0.05f);
			bool cast = Physics2D.Linecast (pointBegin.position, pointEnd.position, layerMask);
			if (cast) {
				Action ();
			}
		}
	}

	void Action ()
	{
		// Makes the saw solid and subject to gravity, then stops the polling coroutine, so Action
		// runs at most once per start.
		collider2D.isTrigger = false;
		rigid2D.gravityScale = 1;
		StopCoroutine (EncryptManager.decode ("IA4eWjIQFxca"));
		if (usePhysic) {
			// With usePhysic set, a single torque of 25 also spins the falling saw.
			rigid2D.AddTorque (25);
		}
	}

	public override void Active ()
	{
	}

	public override void Deactive ()
	{
	}
}
