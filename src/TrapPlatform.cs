/*
 * Sinks the platform while the player stands in its trigger. Entry sets isDown and starts a chain
 * of 0.5-unit drops, each taking 0.2 s. Each drop's completion calls MoveTrap again, which
 * rechecks isDown, so the platform stops only after the player leaves.
 */
using UnityEngine;
using DG.Tweening;

public class TrapPlatform : TrapBase
{
	private bool isDown;

	public bool indown;

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag (Tags.PLAYER)) {
			isDown = true;
			MoveTrap ();
			Vector3 pos = col.transform.position;
			// Moves the player down 0.01 units once, at the moment of entry.
			pos.y -= 0.01f;
			col.transform.position = pos;
		}
	}

	public override void OnTriggerExit2D (Collider2D col)
	{
		if (col.CompareTag (Tags.PLAYER)) {
			isDown = false;
		}
	}

	void MoveTrap ()
	{
		if (isDown == false) {
			return;
		}
		itemTrans.DOMoveY (itemTrans.position.y - 0.5f, 0.2f).OnComplete (delegate() {
			MoveTrap ();
		});
	}

	public override void Active ()
	{
	}

	public override void Deactive ()
	{
	}
}
