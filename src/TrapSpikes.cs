/*
 * Flower spikes return at once and never move. For moving spikes, after timeStart seconds a
 * CatmullRom path tween is built relative to the current position, with timeDelay and an endless
 * yoyo loop, and stored in seq. SeqInit runs after a further timeStart seconds, so timeStart 1
 * builds at 1 s and calls SeqInit at 2 s.
 */
using UnityEngine;
using DG.Tweening;

public class TrapSpikes : TrapBase
{
	[Header("Cấu hình Spikes")]
	public bool IsMove;

	public float speed;

	public float timeDelay;

	public Holoville.HOTween.Path.HOPath path;


	public bool isFlower;

	public Ease easyType = Ease.Linear;

	// Use this for initialization
	void Start ()
	{
		if (isFlower) {
			return;
		}
		if (IsMove) {
			DOTween.Sequence ().AppendInterval (timeStart).AppendCallback (() => {
				seq = DOTween.Sequence ();
				seq.Append (itemTrans.DOPath (path.Points, speed, PathType.CatmullRom, PathMode.TopDown2D).SetDelay (timeDelay).SetEase (easyType).SetRelative (true)).SetLoops (-1, LoopType.Yoyo);

				DOTween.Sequence ().AppendInterval (timeStart).AppendCallback (() => {
					SeqInit ();
				});
			});
		}
	}

	public override void Active ()
	{
		PlaySeq ();
	}

	public override void Deactive ()
	{
		PauseSeq ();
	}
}
