using UnityEngine;

using DG.Tweening;

public class TrapToEnemy : MonoBehaviour {
	public float farFall;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter2D(Collider2D col)
	{
		if(col.CompareTag(Tags.BULLET_PLAYER))
		{
			Action();
		}
	}

	public void Action()
	{
		// With farFall at zero the object is destroyed and no tween starts.
		if(farFall == 0f)
		{
			Destroy(gameObject);
			return;
		}
		GetComponent<Collider2D>().enabled = false;
		// Duration grows with distance, e.g. farFall 10 gives a 1.5 s jump with a height of 5.
		transform.DOLocalJump(transform.localPosition + Vector3.down * farFall, 5f, 1, 0.15f * farFall, false)
			.SetEase(Ease.OutQuad);
	}
}
