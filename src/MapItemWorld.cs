/*
 * World button. In Start, a world beyond the saved max world that is not flagged worldLock gets a
 * numbered sprite and a grey label. A click records the world in MapManager and opens its level
 * list, unless the world is locked or beyond the max.
 */
using UnityEngine;
using Rooster;

public class MapItemWorld : MonoBase
{
	public int worldId;
	public bool worldLock;
	public string mapName;

	public UILabel txtWorldName;

	private UISprite spriteMain;
	
	void Start()
	{
		spriteMain = GetComponent <UISprite> ();
		if (worldId > GameSharedPref.GetMaxWorld () && !worldLock)
		{
			spriteMain.spriteName = EncryptManager.decode("CAcYQAY7GwQeKxEbFk8BAAQs") + worldId; 
			txtWorldName.color = new Color (0.78f, 0.78f, 0.78f);
		}
	}

	public void OnClick ()		
	{
		// The click sound plays before the lock check, so it is heard even when the click is then
		// ignored.
		SoundManager.Instance.PlaySound (EncryptManager.decode("ARoZWg4KKQYCHRYZ"));	

		if (worldLock || worldId > GameSharedPref.GetMaxWorld ())
			return;

		MapManager.Instance.worldId = worldId;
		MapManager.Instance.ShowLevelInWorld (mapName);
	}
}
