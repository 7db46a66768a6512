/*
 * Beam pickup: when the player touches it, the character is switched to Saiyan form if needed, and
 * ControllerManager is asked to add one beam.
 */
using UnityEngine;
using DG.Tweening;
using Rooster;

public class Beam : ItemBase
{
	public bool isTrigger = true;
	void Start ()
	{
		if (isTrigger) {
		}
	}

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag (Tags.PLAYER)) {
			if (!ControllerManager.GetSongoku ().IsSaiyan ()) {
				ControllerManager.GetSongoku ().ToSaiyan ();
			}
			// Sound, effect and deactivation wait for this callback, so the pickup stays in the
			// scene until UpdateBeam invokes it.
			ControllerManager.Instance.UpdateBeam (1, delegate {
				if (LevelManager.Instance.levelBoss) {
					LevelManager.Instance.UpdateLimitBeam ();
				}
				SoundManager.Instance.PlaySound (EncryptManager.decode ("Bg4ZcQoFGwA="));
				PoolUtils.Spawn (EncryptManager.decode ("OCoLSAQHAjg9ABQA"), itemTrans.position, Quaternion.identity);
				gameObject.SetActive (false);
			});
		}
	}
}
