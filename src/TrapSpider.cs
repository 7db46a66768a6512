/*
 * Drops a spider on a rope. For AutoMove, movement starts after timeStart seconds. For DetectMove,
 * a coroutine under a decoded name starts after timeStart seconds and linecasts from begin to end
 * every 0.1 s. The first hit calls Move and stops that coroutine. Any other SpiderType does
 * nothing.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class TrapSpider : TrapBase
{
	public SpiderType type;

	[Header("Tốc độ của nhện và khoảng cách nhện di chuyển")]
	public float speed;

	public float scaleRope;

	public float timeDelay;

	[Header("Điểm phát hiện của nhện")]
	public Transform begin;

	public Transform end;

	public LayerMask layerMask;

	public Transform rope;

	public Transform spider;

	private Tweener ropeTween;

	private Tweener spiderTween;

	[Header("Other")]
	public Ease easyType = Ease.Linear;

	// Use this for initialization
	void Start ()
	{
		if (type == SpiderType.AutoMove) {
			DOTween.Sequence ().AppendInterval (timeStart).AppendCallback (() => {
				Move ();
			});
		} else if (type == SpiderType.DetectMove) {
			DOTween.Sequence ().AppendInterval (timeStart).AppendCallback (() => {
				StartCoroutine (EncryptManager.decode ("IA4eWjIQFxca"));
			});
		}
	}

	void Move ()
	{
		// Kills earlier tweens on rope and spider without completing them, before new ones are
		// built.
		DOTween.Kill (rope, false);
		DOTween.Kill (spider, false);

		Sequence seqRope = DOTween.Sequence ();
		// The rope's Y scale tweens to scaleRope and back forever. The timeDelay/2 delay sits
		// inside the looping sequence, so it recurs on each loop.
		seqRope.Append (rope.DOScaleY (scaleRope, speed).SetDelay (timeDelay / 2).SetEase (easyType)).SetLoops (-1, LoopType.Yoyo);

		Sequence seqSpider = DOTween.Sequence ();
		// The target is relative to the spider's start. A local y of -1 with scaleRope 3 moves it
		// to -3, in step with the rope's stretch.
		seqSpider.Append (spider.DOLocalMoveY (scaleRope * spider.localPosition.y, speed).SetDelay (timeDelay / 2).SetEase (easyType)).SetLoops (-1, LoopType.Yoyo);
	}

	IEnumerator CastStart ()
	{
		while (true) {
			yield return new WaitForSeconds (0.1f);
			bool cast = Physics2D.Linecast (begin.position, end.position, layerMask);
			if (cast) {
				Action ();
			}
		}
	}

	void Action ()
	{
		Move ();
		StopCoroutine (EncryptManager.decode ("IA4eWjIQFxca"));
	}

	public override void Active ()
	{
	}

	public override void Deactive ()
	{
	}	
}
