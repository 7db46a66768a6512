/*
 * Starts a polling coroutine under a decoded name. Every 0.1 s it linecasts from pointBegin to
 * pointEnd against layerMask, and when debug is set it draws that line in red. On a hit, Action
 * runs.
 */
using UnityEngine;
using System.Collections;

public class TrapLineCast : TrapBase
{
	public Transform pointBegin;

	public Transform pointEnd;

	public LayerMask layerMask;

	public bool debug;

	public TrapLineCastType type;

	public override void Active ()
	{
	}

	public override void Deactive ()
	{
	}

	// Use this for initialization
	void Start ()
	{
		StartCoroutine (EncryptManager.decode ("IA4eWjIQFxca"));
	}

	IEnumerator CastStart ()
	{
		while (true) {
			yield return new WaitForSeconds (0.1f);
			bool cast = Physics2D.Linecast (pointBegin.position, pointEnd.position, layerMask);
			if (debug) {
				Debug.DrawLine (pointBegin.position, pointEnd.position, Color.red);
			}
			if (cast) {
				Action ();
			}
		}
	}

	void Action ()
	{
		// Only the Drop type reacts. It turns the trigger into a solid collider, enables gravity
		// and stops the coroutine started under that same decoded name. Any other type keeps
		// polling and does nothing on a hit.
		if (type == TrapLineCastType.Drop) {
			collider2D.isTrigger = false;
			rigid2D.gravityScale = 1;
			StopCoroutine (EncryptManager.decode ("IA4eWjIQFxca"));
		}
	}
}
