/*
 * Empty virtual physics callbacks, so subclasses can hook Unity collision and trigger messages
 * with override.
 */
using UnityEngine;

public class MonoBase : MonoBehaviour
{
	public virtual void OnCollisionEnter2D (Collision2D col)
	{
	}

	public virtual void OnTriggerEnter2D (Collider2D col)
	{
	}

	public virtual void OnTriggerExit2D (Collider2D col)
	{
	}
}
