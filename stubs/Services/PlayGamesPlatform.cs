// Stand-in for the sign-in and leaderboard plug-in: sign-in succeeds locally; scores, achievements and UI calls are logged.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;

		static PlayGamesPlatform ()
		{
			Engine.Resetting += () => instance = null;
		}

		public static PlayGamesPlatform Instance {
			get {
				if (instance == null) {
					instance = new PlayGamesPlatform ();
				}
				return instance;
			}
		}

		/// <summary>
		/// Makes this platform the one Social forwards to.
		/// </summary>
		public static PlayGamesPlatform Activate ()
		{
			Social.Active = Instance;
			return Instance;
		}

		readonly LocalUser user = new LocalUser ();

		public ILocalUser localUser {
			get { return user; }
		}

		public bool IsAuthenticated ()
		{
			return user.authenticated;
		}

		/// <summary>
		/// Only logs and reports success, while the plug-in sends the score to the leaderboard
		/// service.
		/// </summary>
		public void ReportScore (long score, string board, Action<bool> callback)
		{
			Debug.Log ("[play games] score " + score + " to leaderboard " + board);
			if (callback != null) {
				callback (true);
			}
		}

		public void ReportProgress (string id, double progress, Action<bool> callback)
		{
			Debug.Log ("[play games] achievement " + id + " progress " + progress);
			if (callback != null) {
				callback (true);
			}
		}

		public void ShowAchievementsUI ()
		{
			Debug.Log ("[play games] achievements shown");
		}

		public void ShowLeaderboardUI ()
		{
			Debug.Log ("[play games] all leaderboards shown");
		}

		public void ShowLeaderboardUI (string id)
		{
			Debug.Log ("[play games] leaderboard " + id + " shown");
		}

		class LocalUser : ILocalUser
		{
			bool signedIn;

			public bool authenticated {
				get { return signedIn; }
			}

			/// <summary>
			/// Signs in at once with no account or network, while the plug-in goes through Google
			/// Play services and can report failure.
			/// </summary>
			public void Authenticate (Action<bool> callback)
			{
				signedIn = true;
				Debug.Log ("[play games] signed in");
				if (callback != null) {
					callback (true);
				}
			}
		}
	}
}
