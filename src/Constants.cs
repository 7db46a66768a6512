// The game's constants: its package, the menu's music clip, popup messages and the explosion effects' pool names.
public static class Constants
{
	public const string PACKAGE_NAME = EncryptManager.KEY;
	public static readonly string MENU_MUSIC = EncryptManager.decode ("LhoeRwIpEwsb");
	public static readonly string MENU_EXIT_GAME = EncryptManager.decode ("JwBNVw4RVhIPGgFSEUFDCRkaB0kXRg9VCQYBAF0=");
	public static readonly string SHOP_MAX_ITEM = EncryptManager.decode ("OgAYDgAIBAAPEAxSDU8VCUEHGwxDQwUGGkcDA0IbEQocTUcVARtL");
	public static readonly string SHOP_BUY_ITEM = EncryptManager.decode ("JwBNVw4RVhIPGgFSEUFDDhQKUx0LRxlVBxMJCF0=");
	// The hit effect the bosses' bullets spawn where they land.
	public static readonly string[] ExplosionArrs = new string[] { EncryptManager.decode ("OCoLSAQHAjgoHQcXVw==") };
}
