/*
 * Runs a loading screen. It shows a light object and sets the rotation speed, shows a full object,
 * and leaves for an encoded scene either directly or through a coroutine started by an encoded
 * name. The Load coroutine shows the device activity indicator before loading.
 */
using UnityEngine;
using System.Collections;
using Facebook;

public class LoadingManager : MonoBase
{
	public GameObject light;
	public GameObject full;
	public Rotate rotate;

	void Start()
	{

	}

	public void ShowLight()
	{		
		light.SetActive (true);
		Action ();
	}

	public void ShowFull()
	{
		full.SetActive (true);
	}

	public void HideLight()
	{
		light.SetActive (false);
	}

	public void Action()
	{
		rotate.speed = 0.5f;
	}

	public void GotoMenu ()
	{
		Application.LoadLevel (EncryptManager.decode("LgoDWzIHEwsL"));
	}
	
	public void OnClickSkip ()
	{
		StartCoroutine (EncryptManager.decode("LwAMSg=="));
	}

	IEnumerator Load ()
	{
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		// Yielding even a zero wait defers the scene load until a later frame, after the activity
		// indicator was started.
		yield return new WaitForSeconds (0);
		Application.LoadLevel(EncryptManager.decode("LgoDWzIHEwsL"));
	}
}
