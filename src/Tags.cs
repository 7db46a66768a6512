// The game's tag names, compared with CompareTag; UNTAGGED is the tag of an object nobody tagged.
public static class Tags
{
	/// <summary>
	/// Each tag is read from EncryptManager.decode once, when Tags is first touched, and is then
	/// held read-only, so every comparison made later sees the same string.
	/// </summary>
	public static readonly string PLAYER = EncryptManager.decode ("MwMMVwQW");
	public static readonly string ENEMY = EncryptManager.decode ("JgEIQxg=");
	public static readonly string BULLET_PLAYER = EncryptManager.decode ("MwMMVwQWNBACGBAG");
	public static readonly string BULLET_ENEMY = EncryptManager.decode ("JgEIQxgmAwkCEQE=");
	public static readonly string BULLET_FIGHTING = EncryptManager.decode ("IRoBQgQQMAwJHAEbC0k=");
	public static readonly string BOX_FIGHTING = EncryptManager.decode ("IQAVaAgDHhEHGhI=");
	public static readonly string TRAP = EncryptManager.decode ("Nx0MXg==");
	public static readonly string CHECK_POINT = EncryptManager.decode ("JAAMQjELHwsa");
	public static readonly string CHECK_RELIFE = EncryptManager.decode ("MQoBRwcBJgoHGgE=");
	public static readonly string AREA_DEATH = EncryptManager.decode ("Ih0ITyUBFxEG");
	public static readonly string ONEWAY = EncryptManager.decode ("LAEIeQAd");
	/// <summary>
	/// A decoded value must equal a tag name defined in the project, or CompareTag against it finds
	/// no object carrying that tag.
	/// </summary>
	public static readonly string UNTAGGED = EncryptManager.decode ("NgEZTwYDEwE=");
}
