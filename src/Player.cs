// On each enemy: switches its motor and controller on and off, so enemies off camera stand still.
using UnityEngine;

public class Player : MonoBehaviour
{
	public void Active ()
	{
		SetMove (true);
	}

	public void Deactive ()
	{
		SetMove (false);
	}

	void SetMove (bool move)
	{
		GetComponent<PlatformerMotor2D> ().enabled = move;
		GetComponent<EnemyController2D> ().enabled = move;
	}
}
