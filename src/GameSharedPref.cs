// The game's saved progress on PlayerPrefs: stage played, open worlds and levels, best coins, lives, kame, power, coins, ads, boss rewards.
using UnityEngine;

public static class GameSharedPref
{
	// The shop sells up to six of each item (its price tables have six entries); power counts in
	// steps of 20, so its cap is 120.
	private const int MAX_ITEM = 6;
	private const int POWER_STEP = 20;
	// Seven levels make a world, the seventh is its boss level.
	private const int LEVELS_IN_WORLD = 7;
	// Worlds 1 to 5 end with a boss; world n's boss popup passes n as its star count.
	private const int BOSS_WORLDS = 5;

	private static readonly string CURRENT_WORLD = EncryptManager.decode ("MwMMVwgKETIBBhkW");
	private static readonly string CURRENT_LEVEL = EncryptManager.decode ("MwMMVwgKESkLAhAe");
	private static readonly string LEVEL_IN_WORLD = EncryptManager.decode ("LwobSw0tGDIBBhkW");
	private static readonly string MAX_WORLD = EncryptManager.decode ("Lg4VeQ4WGgE=");
	private static readonly string MAX_COIN_LEVEL = EncryptManager.decode ("Lg4VbQ4NGCkLAhAe");
	private static readonly string FIRST = EncryptManager.decode ("JQYfXRU3AgQcAA==");
	private static readonly string LIFE = EncryptManager.decode ("LwYLSw==");
	private static readonly string KAME = EncryptManager.decode ("KA4ASw==");
	private static readonly string POWER = EncryptManager.decode ("MwAaSxM=");
	private static readonly string COIN = EncryptManager.decode ("NwAZTw0nGQwA");
	private static readonly string MAX_LIFE = EncryptManager.decode ("Lg4VYggCEw==");
	private static readonly string MAX_KAME = EncryptManager.decode ("Lg4VZQAJEw==");
	private static readonly string MAX_POWER = EncryptManager.decode ("Lg4Vfg4TExc=");
	private static readonly string REMOVE_ADS = EncryptManager.decode ("MQoAQRcBNwEd");
	// The key UIMainManager.ShowPopupFinishBoss deletes, followed by the star count.
	private static readonly string KILL_BOSS = EncryptManager.decode ("EQoyRQgIGjoMGwYB");

	// stage played
	public static int GetCurrentWorld ()
	{
		return Mathf.Max (1, PlayerPrefs.GetInt (CURRENT_WORLD));
	}

	public static int GetCurrentLevel ()
	{
		return Mathf.Max (1, PlayerPrefs.GetInt (CURRENT_LEVEL));
	}

	public static void SetCurrentLevel (int world, int level)
	{
		PlayerPrefs.SetInt (CURRENT_WORLD, world);
		PlayerPrefs.SetInt (CURRENT_LEVEL, level);
	}

	// open levels and worlds
	public static int GetLevelInWorld (int world)
	{
		return Mathf.Max (1, PlayerPrefs.GetInt (LEVEL_IN_WORLD + world));
	}

	/// <summary>
	/// Opens the levels of the world up to level (at most the seventh); an open level stays open.
	/// </summary>
	public static void SetLevelInWorld (int world, int level)
	{
		level = Mathf.Min (level, LEVELS_IN_WORLD);
		if (level > GetLevelInWorld (world))
			PlayerPrefs.SetInt (LEVEL_IN_WORLD + world, level);
	}

	// the highest open world, set by the menu's first run
	public static int GetMaxWorld ()
	{
		return PlayerPrefs.GetInt (MAX_WORLD);
	}

	public static void SetMaxWorld (int world)
	{
		PlayerPrefs.SetInt (MAX_WORLD, world);
	}

	/// <summary>
	/// Opens the world after each world whose boss reward is recorded.
	/// </summary>
	public static void SetNewWorld ()
	{
		for (int world = 1; world <= BOSS_WORLDS; world++)
		{
			if (IsRecieveKillBoss (world) && GetMaxWorld () < world + 1)
				SetMaxWorld (world + 1);
		}
	}

	// best coins, 0 for a level never won
	public static int GetMaxCoinLevel (int world, int level)
	{
		return PlayerPrefs.GetInt (MAX_COIN_LEVEL + world + "_" + level);
	}

	/// <summary>
	/// Keeps the best: a lower coin count leaves the stored one.
	/// </summary>
	public static void SetMaxCoinLevel (int world, int level, int coin)
	{
		if (coin > GetMaxCoinLevel (world, level))
			PlayerPrefs.SetInt (MAX_COIN_LEVEL + world + "_" + level, coin);
	}

	// first run
	public static bool IsFirst ()
	{
		return PlayerPrefs.GetInt (FIRST) == 1;
	}

	public static void SetFirst ()
	{
		PlayerPrefs.SetInt (FIRST, 1);
	}

	// lives, kame, power and coins: each Set adds a signed amount
	public static int GetLife ()
	{
		return PlayerPrefs.GetInt (LIFE);
	}

	public static void SetLife (int amount)
	{
		PlayerPrefs.SetInt (LIFE, GetLife () + amount);
		if (GetLife () >= MAX_ITEM)
			PlayerPrefs.SetInt (MAX_LIFE, 1);
	}

	public static int GetKame ()
	{
		return PlayerPrefs.GetInt (KAME);
	}

	public static void SetKame (int amount)
	{
		PlayerPrefs.SetInt (KAME, GetKame () + amount);
		if (GetKame () >= MAX_ITEM)
			PlayerPrefs.SetInt (MAX_KAME, 1);
	}

	public static int GetPower ()
	{
		return PlayerPrefs.GetInt (POWER);
	}

	public static void SetPower (int amount)
	{
		PlayerPrefs.SetInt (POWER, GetPower () + amount);
		if (GetPower () / POWER_STEP >= MAX_ITEM)
			PlayerPrefs.SetInt (MAX_POWER, 1);
	}

	public static int GetCoin ()
	{
		return PlayerPrefs.GetInt (COIN);
	}

	public static void SetCoin (int amount)
	{
		PlayerPrefs.SetInt (COIN, GetCoin () + amount);
	}

	// the shop's caps, set once a count reaches it
	public static bool IsMaxLife {
		get { return PlayerPrefs.GetInt (MAX_LIFE) == 1; }
	}

	public static bool IsMaxKame {
		get { return PlayerPrefs.GetInt (MAX_KAME) == 1; }
	}

	public static bool IsMaxPower {
		get { return PlayerPrefs.GetInt (MAX_POWER) == 1; }
	}

	// ads
	public static void RemoveAds ()
	{
		PlayerPrefs.SetInt (REMOVE_ADS, 1);
	}

	public static bool IsRemoveAds ()
	{
		return PlayerPrefs.GetInt (REMOVE_ADS) == 1;
	}

	// boss rewards, by star count
	public static bool IsRecieveKillBoss (int star)
	{
		return PlayerPrefs.GetInt (KILL_BOSS + star) == 1;
	}

	public static void SetRecieveKillBoss (int star)
	{
		PlayerPrefs.SetInt (KILL_BOSS + star, 1);
	}
}
