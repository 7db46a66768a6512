/*
 * Spawns the player character at level start and works out where a respawn should place it. On
 * Start, a pooled Songoku appears at this transform, and both the camera follow and
 * ControllerManager are pointed at it. newPosition prefers a stored checkpoint over the start
 * position.
 */
using UnityEngine;
using Rooster;

public class BeginPoint : MonoBase
{
	public static BeginPoint ins;

	/// <summary>
	/// Found lazily the first time it is read, then cached in ins.
	/// </summary>
	public static BeginPoint Instance {
		get {
			if (ins == null) {
				ins = FindObjectOfType<BeginPoint> ();
			}
			return ins;
		}
	}

	public Vector3 checkPoint = Vector3.zero;

	void Start ()
	{
		StartGoku ();
	}

	public void StartGoku ()
	{
		Songoku song = PoolUtils.Spawn<Songoku> (EncryptManager.decode ("MAADSQ4PAzUCFQwXFw=="), transform.position, Quaternion.identity);
		SmoothFollow.Instance.SetTarget (song.transform);
		ControllerManager.Instance.SetController (song);
	}

	public Vector3 newPosition ()
	{
		// A zero vector means no checkpoint is set, so a checkpoint placed exactly at the origin
		// falls back to the start position.
		if (checkPoint == Vector3.zero) {
			return transform.position;
		}
		return checkPoint;
	}
}
