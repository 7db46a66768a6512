using DG.Tweening;
using UnityEngine;

public class TrapPlatformDrop : TrapBase
{
	private Vector3 _currentPos;

	public float timeDrop = 1f;

	public float timeAppear = 4f;

	public override void Active ()
	{
	}

	public override void Deactive ()
	{
	}

	// Use this for initialization
	void Start ()
	{
		_currentPos = itemTrans.position;
	}

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag (Tags.PLAYER)) {
			// Each player entry schedules its own drop after timeDrop.
			DOTween.Sequence ().AppendInterval (timeDrop).AppendCallback (delegate() {
				rigid2D.isKinematic = false;
				collider2D.enabled = false;
				rigid2D.gravityScale = 1;
				// After timeAppear seconds the platform is made kinematic again and stopped, its
				// collider is turned back on and it returns to its Start position.
				DOTween.Sequence ().AppendInterval (timeAppear).AppendCallback (delegate() {
					rigid2D.isKinematic = true;
					rigid2D.velocity = Vector2.zero;
					collider2D.enabled = true;
					rigid2D.gravityScale = 0;
					itemTrans.position = _currentPos;
				});
				
			});
		}
	}
}
