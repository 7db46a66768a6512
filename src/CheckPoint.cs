/*
 * Plays a relative 0.8 s tween along the HOPath points, then tells ControllerManager the level is
 * won.
 */
using UnityEngine;
using DG.Tweening;
using Holoville.HOTween.Path;

public class CheckPoint : MonoBase {
	public HOPath path;
	private bool isCheck;
	public void Action ()
	{
		path.transform.DOPath (path.Points, 0.8f).SetRelative ().OnComplete (delegate {
			ControllerManager.Instance.Win ();
		});
	}
}
