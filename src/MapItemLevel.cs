/*
 * Level button on the map. On each enable it shows the saved maximum coin value and the level
 * number. It then compares its level with the highest level reached in the current world to pick
 * the locked or unlocked sprite and label color, with separate sprites for boss levels. Clicking
 * an unlocked item plays a click sound, stores it as the current level and loads a scene.
 */
using UnityEngine;
using Rooster;

public class MapItemLevel : MonoBase
{
	public int level;
	public bool levelBoss;
	
	public UILabel txtScore;
	public UILabel txtLevel;

	private UISprite spriteMain;

	private bool isLock;

	void OnEnable()
	{
		// The sprite is fetched only once, while the texts and lock state are refreshed on every
		// enable.
		if (spriteMain == null)
			spriteMain = GetComponent <UISprite> ();
		txtScore.text = GameSharedPref.GetMaxCoinLevel (MapManager.Instance.worldId, level).ToString ();
		txtLevel.text = level.ToString ();

		int levelInWorld = GameSharedPref.GetLevelInWorld (MapManager.Instance.worldId);
		// Levels up to and including the reached one are playable: with 3 reached, level 3 is
		// unlocked and level 4 locked.
		if (level > levelInWorld)
		{
			isLock = true;
			txtLevel.color = new Color (0.78f, 0.78f, 0.78f);
			if (levelBoss)
			{
				spriteMain.spriteName = EncryptManager.decode("CAcYQAY7GgAYERktB0EQHz4fHAoI");
			}
			else
			{
				spriteMain.spriteName = EncryptManager.decode("CAcYQAY7GgAYERktCUEABw==");
			}
		}
		else
		{
			isLock = false;
			txtLevel.color = new Color (1f, 0.94f, 0);
			if (levelBoss)
			{
				spriteMain.spriteName = EncryptManager.decode("CAcYQAY7GgAYERktB0EQHw==");
			}
			else
			{
				spriteMain.spriteName = EncryptManager.decode("CAcYQAY7GgAYERk=");
			}
		}
	}

	private void OnClick ()
	{
		if (!isLock)
		{
			SoundManager.Instance.PlaySound (EncryptManager.decode("ARoZWg4KKQYCHRYZ"));
			GameSharedPref.SetCurrentLevel (MapManager.Instance.worldId, level); 
			Application.LoadLevel (EncryptManager.decode("Lg4EQCYFGwA9FxAcAA=="));
		}
	}
}
