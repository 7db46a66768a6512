/*
 * Data shapes for server replies, where each wrapper pairs a status flag with a data payload.
 * GameAdData and GameInfoData are parsed by JsonUtils in RoosterAdManager and MoreGameManager.
 * GameAd describes one advertised game and also holds two textures that ItemAd fills at runtime as
 * a download cache.
 */
using UnityEngine;

namespace Rooster{
	public class GameAdData {
		public bool status;
		public GameAd[] data;
	}

	public class GameInfoData {
		public bool status;
		public GameAd data;
	}

	public class AdmobConfigData {
		public bool status;
		public AdmobConfig data;
	}

	[System.Serializable]
	public class AdmobConfig {
		public bool bannerShow;
		public bool interShow;
		public int showType;
		public int interNumberShow;
		public int interTimeShow;
		public string bannerId;
		public string interId;
	}

	public class GameConfig {
		/// <summary>
		/// RoosterAdManager.CheckVersionUpdate compares version with its gameVersion, and
		/// forceUpdate makes the update popup's cancel quit the app.
		/// </summary>
		public int version;
		public bool forceUpdate;
		public string message;
		public string url;
	}

	public class GameAd {
		public string _id;
		public string gameName;
		public string smallImageUrl;
		public string bigImageUrl;
		public string icon;
		public string url;
		public string gPlus;
		public GameConfig gameConfig;
		public bool adStatus;
		public bool isMoregame;
		public bool status;

		/// <summary>
		/// Both are null until ItemAd downloads them; once set, ItemAd shows them without
		/// downloading again.
		/// </summary>
		public Texture2D textureAdSmall;
		public Texture2D textureAdFull;
	}
}
