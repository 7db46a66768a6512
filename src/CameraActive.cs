/*
 * Trigger that follows the camera view and switches level objects on as they enter it and off as
 * they leave. Trap groups, traps and enemies are handled by tag, and exit mirrors enter with
 * Deactive calls.
 */
using UnityEngine;

public class CameraActive : MonoBase
{
	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag (EncryptManager.decode ("Nx0MXiYWGRAe"))) {
			col.GetComponent<TrapGroup> ().Active ();
		} else if (col.CompareTag (Tags.TRAP)) {
			// A trap collider without its own TrapBase defers to the nearest TrapBase among its
			// parents; only that first one is activated.
			if (!col.GetComponent (typeof(TrapBase))) {
				TrapBase[] traps = col.GetComponentsInParent<TrapBase> ();
				if (traps.Length > 0) {
					traps [0].Active ();
				}
			} else {
				col.GetComponent<TrapBase> ().Active ();
			}
		} else if (col.CompareTag (Tags.ENEMY)) {
			// Enemies must carry Player; one without EnemyAI (a boss) is passed over.
			col.GetComponent<Player> ().Active ();
			if (col.GetComponent<EnemyAI> () != null)
				col.GetComponent<EnemyAI> ().Active ();
		}
	}

	public override void OnTriggerExit2D (Collider2D col)
	{
		// Mirrors the enter handler, so every object it activated is deactivated on leaving.
		if (col.CompareTag (EncryptManager.decode ("Nx0MXiYWGRAe"))) {
			col.GetComponent<TrapGroup> ().Deactive ();
		} else if (col.CompareTag (Tags.TRAP)) {
			if (!col.GetComponent (typeof(TrapBase))) {
				TrapBase[] traps = col.GetComponentsInParent<TrapBase> ();
				if (traps.Length > 0) {
					traps [0].Deactive ();
				}
			} else {
				col.GetComponent<TrapBase> ().Deactive ();
			}
		} else if (col.CompareTag (Tags.ENEMY)) {
			col.GetComponent<Player> ().Deactive ();
			if (col.GetComponent<EnemyAI> () != null)
				col.GetComponent<EnemyAI> ().Deactive ();
		}
	}
}
