/*
 * Extra-life pickup. As a placed trigger it bobs in place; once dropped and landed, it walks
 * sideways and turns at walls. On player contact it adds a life through ControllerManager unless
 * the player is dead.
 */
using UnityEngine;
using DG.Tweening;
using Rooster;

public class Life : ItemBase
{
	bool move;
	BoxCollider2D collider_2D;
	public LayerMask layerCheck;
	/// <summary>
	/// Walk direction, 1 or -1; 0 until the item first lands.
	/// </summary>
	int local;
	public bool isTrigger = true;

	void Start ()
	{
		collider_2D = GetComponent<BoxCollider2D> ();
		if (isTrigger) {
			Sequence sqTrigger = DOTween.Sequence ();
			// Bob offset is random between 0.1 and 0.25 units, so nearby pickups move out of step.
			float f = UnityEngine.Random.Range (0.1f, 0.25f);
			sqTrigger.Append (itemTrans.DOMoveY (itemTrans.position.y + f, 1f)).Append (itemTrans.DOMoveY (itemTrans.position.y - f, 1)).SetLoops (-1, LoopType.Yoyo).SetEase (Ease.Linear);
		}
	}

	public void Update ()
	{
		if (move) {
			transform.Translate (new Vector3 (local, 0, 0) * Time.deltaTime * 3);
			// Looks ahead one collider width at 0.4 above the pivot; with width 0.5 and local 1,
			// it tests half a unit to the right.
			bool blocked = Physics2D.Linecast (new Vector2 (transform.position.x, transform.position.y + 0.4f), new Vector2 (transform.position.x + collider_2D.size.x * local, transform.position.y + 0.4f), layerCheck);
			if (blocked) {
				local = -1 * local;
			}
		}
	}

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag (Tags.PLAYER)) {
			// A dead player only consumes the pickup; no life is added.
			if (col.gameObject.GetComponent<Songoku> ().isDie) {
				gameObject.SetActive (false);
				return;
			}
			ControllerManager.Instance.UpdateLife (1, delegate {
				SoundManager.Instance.PlaySound (EncryptManager.decode ("EAIPcVBJAxU="));
				PoolUtils.Spawn (EncryptManager.decode ("OCoLSAQHAjg9ABQA"), itemTrans.position, Quaternion.identity);
				gameObject.SetActive (false);
			});
		}
	}

	public override void OnCollisionEnter2D (Collision2D col)
	{
		if (col.gameObject.tag == EncryptManager.decode ("IAcYQAo=") || col.gameObject.tag == EncryptManager.decode ("ChsIQyMLDg==")) {
			// Direction is fixed on first landing from the force Drop applied; if a.x is 0 or
			// below, it walks left.
			if (local == 0) {
				local = a.x > 0 ? 1 : -1;
			}
			move = true;
		}
	}
}
