/*
 * Spring pad: on player contact it squashes its sprite and launches the character by jumpHeight,
 * and once the player leaves, the jump state is reset.
 */
using UnityEngine;
using DG.Tweening;

public class JumpPop : ItemBase
{
	[Header ("Độ cao bật nhảy")]
	public float jumpHeight;
	public Transform spriteJumpPop;
	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag (Tags.PLAYER)) {
			// Squash to 0.7 height and back to 1 takes 0.4 s in total.
			DOTween.Sequence ().Append (spriteJumpPop.DOScaleY (0.7f, 0.2f)).Append (spriteJumpPop.DOScaleY (1, 0.2f));
			ControllerManager.GetSongoku ().JumpPop (jumpHeight);
		}
	}

	public override void OnTriggerExit2D (Collider2D col)
	{
		if (col.CompareTag (Tags.PLAYER)) {
			// Reset waits 0.1 s after exit so the launch from JumpPop is not cancelled at once.
			DOTween.Sequence ().AppendInterval (0.1f).AppendCallback (delegate {
				ControllerManager.GetSongoku ().ResetJump ();
			});
		}
	}
}
