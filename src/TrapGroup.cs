/*
 * Collects every TrapBase in this object and its children at Start, and forwards Active and
 * Deactive to each one. The array is filled in Start, so both calls need Start to have run first.
 */
using UnityEngine;

public class TrapGroup : MonoBehaviour
{
	private TrapBase[] traps;

	// Use this for initialization
	void Start ()
	{
		traps = GetComponentsInChildren<TrapBase> ();
	}

	public void Active ()
	{
		for (int i = 0; i < traps.Length; i++) {
			traps [i].Active ();
		}
	}

	public void Deactive ()
	{
		for (int i = 0; i < traps.Length; i++) {
			traps [i].Deactive ();	
		}
	}
}
