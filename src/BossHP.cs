// The boss's health bar on the HUD: its bar is clipped to the share of HP left.
using UnityEngine;
using Rooster;

public class BossHP : SingletonGame<BossHP>
{
	public tk2dClippedSprite bar;

	public void Show (float hp, float maxHP)
	{
		bar.ClipRect = new Rect (0f, 0f, Mathf.Clamp01 (hp / maxHP), 1f);
	}
}
