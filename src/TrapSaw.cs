/*
 * Moves a saw along a path and spins its blade. After timeStart seconds, if speed is positive, it
 * builds an endless yoyo path tween relative to the current position, with each leg taking speed
 * seconds. TweenInit runs after a further timeStart seconds.
 */
using UnityEngine;
using DG.Tweening;

public class TrapSaw : TrapBase
{
	[Header("Thời gian di chuyển của bẫy")]
	public float speed;

	public Holoville.HOTween.Path.HOPath path;

	public Rotate rotate;

	[Header("Tốc độ quay của lưỡi cưa")]
	public float rotateSpeed = 3f;

	[Space(8)]
	public Ease easyType = Ease.Linear;

	// Use this for initialization
	void Start ()
	{
		DOTween.Sequence ().AppendInterval (timeStart).AppendCallback (() => {
			if (speed > 0) {
				tweener = itemTrans.DOPath (path.Points, speed, PathType.Linear, PathMode.TopDown2D).SetRelative (true).SetEase (easyType).SetLoops (-1, LoopType.Yoyo);
				DOTween.Sequence ().AppendInterval (timeStart).AppendCallback (() => {
					TweenInit ();
				});
			}
		});

		// These two calls run at once in Start, before the delayed callbacks, so the blade is
		// stopped until Active calls PlayRotate.
		rotate.UpdateSpeed (rotateSpeed);
		rotate.StopRotate ();
	}

	public override void Active ()
	{
		PlayTween ();
		rotate.PlayRotate ();
	}

	public override void Deactive ()
	{
		PauseTween ();
		rotate.StopRotate ();
	}
}
