/*
 * Base for pickups and level items. Awake caches the collider, rigidbody and transform. Drop turns
 * an item into a physics body that pops upward. The default trigger handler destroys the item in a
 * death area; overrides such as Beam, Box, Coin, JumpPop and Life replace it without calling base.
 */
using UnityEngine;
using DG.Tweening;

public class ItemBase : MonoBehaviour {
	[HideInInspector]
	public Transform itemTrans;
	protected Collider2D collider2D;
	protected Rigidbody2D rigid2D;
	protected Vector2 v;
	protected Vector2 a;

	/// <summary>
	/// Overrides must call base.Awake, or itemTrans, collider2D and rigid2D stay unset for Drop and
	/// subclass code.
	/// </summary>
	public virtual void Awake ()
	{
		collider2D = GetComponent<Collider2D> ();
		rigid2D = GetComponent<Rigidbody2D> ();
		itemTrans = transform;
	}

	public virtual void OnCollisionEnter2D (Collision2D col)
	{

	}

	public virtual void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag (Tags.AREA_DEATH)) {
			Destroy (gameObject);
		}
	}

	public virtual void OnTriggerExit2D (Collider2D col)
	{
		
	}

	public void Drop ()
	{
		// The 0.1 s delay lets a freshly spawned item settle before its physics are switched on.
		DOTween.Sequence ().AppendInterval (0.1f).AppendCallback (delegate {
			rigid2D.gravityScale = 1;
			rigid2D.isKinematic = false;
			collider2D.isTrigger = false;
			v.x = UnityEngine.Random.Range (-2.5f, 2.2f);
			v.y = 10;
			// Integer Range, so a.x is -10 to 9 and a.y 150 to 249; Life reads a.x to pick its
			// walking direction.
			a.x = UnityEngine.Random.Range (-10, 10);
			a.y = UnityEngine.Random.Range (150, 250);
			rigid2D.velocity = v;
			rigid2D.AddForce (a);
		});
	}
}
