/*
 * Hurts any EnemyAI, or otherwise BossAI, whose ENEMY-tagged collider enters this trigger.
 */
using UnityEngine;

public class SongokuBoundingBox : MonoBehaviour
{
	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag (Tags.ENEMY)) {
			if (col.GetComponent (typeof(EnemyAI))) {
				EnemyAI enemy = col.GetComponent<EnemyAI> ();
				enemy.Hurt ();
			} else if (col.GetComponent (typeof(BossAI))) {
				BossAI enemy = col.GetComponent<BossAI> ();
				enemy.Hurt ();
			}
		}
	}
}
