/*
 * Shows a clipped HP bar for half a second after a hit, then hides it.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyHPBar : MonoBehaviour {
	public GameObject barMain;
	public tk2dClippedSprite barChild;
	private Rect rect;

	// Use this for initialization
	void Start () {
		rect = new Rect(0f, 0f, 1f, 1f);
	}

	/// <summary>
	/// Runs only while the bar is hidden; calls made while it is visible change nothing. With hp 30
	/// and maxHP 120, the clip width is 0.25.
	/// </summary>
	public void Show(float hp, float maxHP)
	{
		if(!barMain.activeSelf)
		{
			barMain.SetActive(true);
			DOTween.Sequence()
			.AppendInterval(0.5f)
			.AppendCallback(() => {
				Hide();
			});
			rect.width = hp / maxHP;
			barChild.ClipRect = rect;
		}
	}

	public void Hide()
	{
		barMain.SetActive(false);
	}
}
