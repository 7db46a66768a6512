/*
 * Passes rotateSpeed to the Rotate component once, in Start. Active and Deactive do nothing, so
 * later changes to rotateSpeed are not applied.
 */
using UnityEngine;

public class TrapRotation : TrapBase
{
	public float rotateSpeed;

	public Rotate rotate;

	// Use this for initialization
	void Start ()
	{
		rotate.UpdateSpeed (rotateSpeed);
	}

	public override void Active ()
	{
	}

	public override void Deactive ()
	{
	}
}
