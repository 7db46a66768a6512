using UnityEngine;
using DG.Tweening;
using HOTween = DG.Tweening.DOTween;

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
		// Flower spikes never build a sequence here.
		if (isFlower) {
			return;
		}
		if (IsMove) {
			HOTween.Sequence ().AppendInterval (timeStart).AppendCallback (() => {
				seq = HOTween.Sequence ();
				// CatmullRom curves smoothly through the points, which are relative offsets, and
				// the path loops back and forth.
				seq.Append (itemTrans.DOPath (path.Points, speed, PathType.CatmullRom, PathMode.TopDown2D).SetDelay (timeDelay).SetEase (easyType).SetRelative (true)).SetLoops (-1, LoopType.Yoyo);

				HOTween.Sequence ().AppendInterval (timeStart).AppendCallback (() => {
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
