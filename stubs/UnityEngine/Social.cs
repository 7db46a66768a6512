// Stand-in for the engine's Social API: the platform interfaces and the static Social that forwards to the active platform.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ReportScore (long score, string board, Action<bool> callback);

		void ReportProgress (string achievementID, double progress, Action<bool> callback);

		void ShowAchievementsUI ();
	}
}

namespace UnityEngine
{
	// Forwards to Active; with no platform active, calls do nothing and callbacks get false.
	public static class Social
	{
		class NoUser : ILocalUser
		{
			public void Authenticate (Action<bool> callback) { if (callback != null) callback (false); }
		}

		static readonly NoUser noUser = new NoUser ();

		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser { get { return Active != null ? Active.localUser : noUser; } }

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			if (Active != null) Active.ReportScore (score, board, callback);
			else if (callback != null) callback (false);
		}

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			if (Active != null) Active.ReportProgress (achievementID, progress, callback);
			else if (callback != null) callback (false);
		}

		public static void ShowAchievementsUI () { if (Active != null) Active.ShowAchievementsUI (); }
	}
}
