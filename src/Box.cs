/*
 * Breakable box. Action shatters it into four pooled debris sprites, kills any enemy standing in
 * its trigger, drops the configured coin, beam and life pickups, and hides the box. Player
 * fighting boxes and player bullets break it. With itemBox, a player hitting it from below also
 * breaks it. OnTriggerEnter2D and OnTriggerExit2D track the most recent enemy inside the trigger
 * for Action to use.
 */
using UnityEngine;
using DG.Tweening;
using Rooster;

public class Box : ItemBase
{
	public string prefix;
	[Header("Phần thưởng khi đập vỡ bình")]
	public int rewardCoin;
	public int rewardBeam;
	public int rewardLife;
	public bool itemBox;
	public bool allAction;
	public int maxPre;
	/// <summary>
	/// Static, so it is shared by every box: while one break is pending, Action on any box returns
	/// at once until the 0.05 s callback clears it.
	/// </summary>
	public static bool isBreak = false;
	bool checkEnemy;
	/// <summary>
	/// Last enemy whose collider entered this trigger; cleared when an enemy leaves.
	/// </summary>
	GameObject checkUp;

	public void Action ()
	{
		if (isBreak) {
			return;
		}
		isBreak = true;
		if (checkUp != null) {
			checkUp.GetComponent<EnemyAI> ().AllDeath ();
		}
		SoundManager.Instance.PlaySound (EncryptManager.decode ("IR0ETQomBAAPHw=="));
		for (int i = 0; i < 4; i++) {
			// Debris pieces are rotated 0, 30, 60 and 90 degrees.
			Transform particle = PoolUtils.Spawn (EncryptManager.decode ("OC0fSwAPNAoWKQ=="), itemTrans.position, Quaternion.Euler (new Vector3 (0, 0, i * 30)));
			int id = i + 1;
			// With maxPre 0, every piece uses sprite prefix_1; otherwise pieces use prefix_1
			// through prefix_4.
			if (maxPre == 0) {
				id = 1;
			}
			particle.GetComponent<tk2dSprite> ().SetSprite (prefix + "_" + id);
			Rigidbody2D rigid = particle.GetComponent<Rigidbody2D> ();
			int valX = UnityEngine.Random.Range (0, 100);
			// Pieces 0 and 1 are pushed left and pieces 2 and 3 right, each by a random 0 to 99
			// horizontally and 450 to 549 upward.
			rigid.AddForce (new Vector2 (valX * (i > 1 ? 1 : -1), UnityEngine.Random.Range (450, 550)));
			rigid.AddTorque (125);
			rigid.velocity = new Vector2 (0, 3);
			DOTween.Sequence ().AppendInterval (0.05f).AppendCallback (delegate {
				gameObject.SetActive (false);
				isBreak = false;
			});
			// Each debris piece goes back to the pool after 2 seconds.
			PoolUtils.Despawn (particle, 2);
		}
		if (rewardCoin > 0) {
			for (int i = 0; i < rewardCoin; i++) {
				Coin coin = PoolUtils.Spawn<Coin> (EncryptManager.decode ("OCwCRw8XNAoWKQ=="), new Vector3 (itemTrans.position.x, itemTrans.position.y + 0.1f), Quaternion.identity);
				coin.Drop ();
			}
		}
		if (rewardBeam > 0) {
			for (int i = 0; i < rewardBeam; i++) {
				Beam beam = PoolUtils.Spawn<Beam> (EncryptManager.decode ("OC0ITwwmGR0z"), new Vector3 (itemTrans.position.x, itemTrans.position.y + 0.1f), Quaternion.identity);
				beam.Drop ();
			}
		}
		if (rewardLife > 0) {
			for (int i = 0; i < rewardLife; i++) {
				Life life = PoolUtils.Spawn<Life> (EncryptManager.decode ("OCMESAQmGR0z"), new Vector3 (itemTrans.position.x, itemTrans.position.y + 0.1f), Quaternion.identity);
				life.Drop ();
			}
		}
		gameObject.SetActive (false);
	}

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag (Tags.BOX_FIGHTING) || col.CompareTag (Tags.BULLET_PLAYER)) {
			Action ();
			if (col.GetComponent (typeof(BulletKame))) {
				col.GetComponent<BulletKame> ().DestroyBullet ();
			}
		}
		if (col.CompareTag (Tags.PLAYER) && itemBox) {
			// Player's transform y plus its full height, plus 0.1, must sit at or below the box
			// bottom plus 0.05. For example, a box at y 2 with height 1 gives 1.55; a player at y
			// 0.4 with height 1 gives 1.5, so it breaks.
			if (col.transform.position.y + col.bounds.size.y + 0.1f <= 
			    transform.position.y - GetComponent<Collider2D> ().bounds.size.y / 2 + 0.05f) {
				Action ();
			}
		}
		if (col.CompareTag (Tags.BULLET_PLAYER) && allAction) {
			Action ();
			if (col.GetComponent (typeof(BulletKame))) {
				col.GetComponent<BulletKame> ().DestroyBullet ();
			}
		}
		if (col.CompareTag (Tags.ENEMY)) {
			checkUp = col.gameObject;
		}
	}

	public override void OnTriggerExit2D (Collider2D col)
	{
		if (col.CompareTag (Tags.ENEMY)) {
			checkUp = null;
		}
	}
}
