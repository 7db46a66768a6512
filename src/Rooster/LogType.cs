/*
 * Event names sent as values in RoosterAdManager's log requests, each decoded once when the class
 * is first used. Ad, exit and more-game events are sent together with VIEW_LOG or CLICK_LOG as the
 * action value.
 */
using UnityEngine;

namespace Rooster{	
	public class LogType {
		
		public static string MOREGAME_LOG = EncryptManager.decode("DgAfSwYFGwA=");
		public static string GAME_AD_LOG = EncryptManager.decode("BA4ASyAA");
		public static string ACTIVE_IN_DAY_LOG = EncryptManager.decode("AgwZRxcBPwsqFQw=");
		public static string INSTALL_IN_DAY_LOG = EncryptManager.decode("CgEeWgAIGiwAMBQL");
		public static string CLICK_LOG = EncryptManager.decode("AAMETQo=");
		public static string CLICK_AD_IN_MOREGAME = EncryptManager.decode("AAMETQolEiwAORoAAGkCAQQ=");
		public static string VIEW_LOG = EncryptManager.decode("FQYIWQ==");
		public static string INSTALL_LOG = EncryptManager.decode("CgEeWgAIGg==");
		public static string EXIT_GAME_LOG = EncryptManager.decode("BhcEWiYFGwA=");
		public static string EXIT_GAME_CLICK_LOG = EncryptManager.decode("AAMETQotGCAWHQE1BEMG");
	}
}
