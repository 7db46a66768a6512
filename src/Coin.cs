/*
 * Coin pickup that flies into the coin counter on the HUD before being counted.
 */
using UnityEngine;
using DG.Tweening;
using Rooster;

public class Coin : ItemBase {
	public bool isTrigger = true;

	void Start ()
	{
		if (isTrigger) {
		}
	}

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag (Tags.PLAYER)) {
			SoundManager.Instance.PlaySound (EncryptManager.decode ("EAIPcQILHws="));
			// Reparenting under the camera follow transform puts the coin in the same local space
			// as the counter panel, so the local move target lines up on screen.
			itemTrans.parent = SmoothFollow.Instance.trans;
			// The coin is counted only when the 0.4 s flight completes.
			itemTrans.DOLocalMove (ControllerManager.Instance.txtCoin.transform.parent.localPosition, 0.4f).OnComplete (delegate {
				ControllerManager.Instance.ShakePanelCoin ();
				ControllerManager.Instance.UpdateCoin (1);
				gameObject.SetActive (false);
			});
		}
	}
}
