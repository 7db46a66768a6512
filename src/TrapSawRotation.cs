/*
 * After timeStart seconds, builds an endless sequence: wait timeDelay, rotate to 180 degrees, wait
 * timeDelay, rotate back to 0. With timeDelay 1 and timeRotation 0.5, one cycle lasts 3 s. The
 * sequence is not stored, and Active and Deactive do nothing.
 */
using UnityEngine;
using DG.Tweening;

public class TrapSawRotation : TrapBase
{
	[Header("Thời gian bắt đầu xoay bẫy")]
	public float timeDelay;

	public float timeRotation;

	// Use this for initialization
	void Start ()
	{
		DOTween.Sequence ().AppendInterval (timeStart).AppendCallback (() => {
			Sequence seq = DOTween.Sequence ();
			seq.Append (itemTrans.DORotate (new Vector3 (0, 0, 180), timeRotation, RotateMode.Fast).SetDelay (timeDelay)).Append (itemTrans.DORotate (new Vector3 (0, 0, 0), timeRotation, RotateMode.Fast).SetDelay (timeDelay)).SetLoops (-1, LoopType.Restart);
		});
	}

	public override void Active ()
	{
	}

	public override void Deactive ()
	{
	}
}
