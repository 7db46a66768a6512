using UnityEngine;

public class EnemyFlying : EnemyBase
{
	/// <summary>
	/// A Unity component should not rely on this constructor, since Unity creates components
	/// itself.
	/// </summary>
	public EnemyFlying()
	{
	}

	public void Hurt()
	{
	}

	public void Fighting()
	{
	}

	public void Death()
	{
	}

	public override void OnTriggerEnter2D(Collider2D col)
	{
	}
}
