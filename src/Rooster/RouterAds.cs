/*
 * Holds seven public static strings, each decoded once by EncryptManager when the class is first
 * used, for callers to read by name.
 */
namespace Rooster
{
	public class RouterAds {
		// ADS
		public static string GET_ALL_ADS				= EncryptManager.decode("TAgIWiAIGiQKB1o=");
		public static string GET_ACTIVE_GAME			= EncryptManager.decode("TAgIWiAHAgwYETITCEtM");
		public static string AD_GAME_LOGS				= EncryptManager.decode("TA4JSi0LERZB");
		public static string GET_ADMOB_CONFIG			= EncryptManager.decode("TAgIWiAAGwoMNxocA0cEQw==");
		// MORE GAME
		public static string GET_MOREGAMES				= EncryptManager.decode("TAgIWiwLBAApFRgXFgE=");
		public static string GET_AD_SERVER_CONFIG		= EncryptManager.decode("TAgIWiAAJQAcAhAAJkENCggUXA==");
		public static string GET_GAME_INFO 				= EncryptManager.decode("TAgIWiYFGwAnGhMdSg==");
	}
}
