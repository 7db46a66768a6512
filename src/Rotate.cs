// Spins its transform about z, speed turns a second, while playing.
using UnityEngine;

public class Rotate : MonoBehaviour
{
	public float speed;

	private bool isStop;

	public void UpdateSpeed (float speed)
	{
		this.speed = speed;
	}

	public void StopRotate ()
	{
		isStop = true;
	}

	public void PlayRotate ()
	{
		isStop = false;
	}

	void Update ()
	{
		if (!isStop)
			transform.Rotate (0f, 0f, speed * 360f * Time.deltaTime);
	}
}
