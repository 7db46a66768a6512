/*
 * After timeStart seconds, and only if speed is positive, rotates the item 60 degrees every speed
 * seconds, forever. The incremental loop adds another 60 degrees on each pass, and the rotation
 * starts after an initial 2-second delay.
 */
using UnityEngine;
using DG.Tweening;

public class TrapDaLucNang : TrapBase
{
	public float speed;

	public override void Active ()
	{
	}

	public override void Deactive ()
	{
	}

	// Use this for initialization
	void Start ()
	{
		DOTween.Sequence ().AppendInterval (timeStart).AppendCallback (() => {
			if (speed > 0) {
				tweener = itemTrans.DORotate (new Vector3 (0, 0, itemTrans.rotation.eulerAngles.z + 60), speed).SetDelay (2f).SetLoops (-1, LoopType.Incremental);
				tweener.Play ();
			}
		});
	}

}
