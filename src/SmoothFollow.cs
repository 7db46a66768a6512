// The camera: follows its target's x and y plus an offset after each frame, and shakes.
using UnityEngine;
using Rooster;

public class SmoothFollow : SingletonGame<SmoothFollow>
{
	public Vector3 offset;

	[HideInInspector]
	public Transform trans;

	private Transform target;
	private bool isStop;
	private float shakeTime;
	private Vector3 shake;

	void Awake ()
	{
		trans = transform;
	}

	public void SetTarget (Transform target)
	{
		this.target = target;
	}

	public void StopCamera ()
	{
		isStop = true;
	}

	public void ActiveCamera ()
	{
		isStop = false;
	}

	public void ChangeOffsetCameraY (float y)
	{
		offset.y = y;
	}

	public void ShakeCamera (float seconds)
	{
		shakeTime = seconds;
	}

	void LateUpdate ()
	{
		// The last shake is taken off first, so shaking never moves the camera for good.
		Vector3 pos = trans.position - shake;
		if (!isStop && target != null) {
			pos.x = target.position.x + offset.x;
			pos.y = target.position.y + offset.y;
		}
		shake = Vector3.zero;
		if (shakeTime > 0f) {
			shakeTime -= Time.deltaTime;
			shake = new Vector3 (Random.Range (-0.1f, 0.1f), Random.Range (-0.1f, 0.1f));
		}
		trans.position = pos + shake;
	}
}
