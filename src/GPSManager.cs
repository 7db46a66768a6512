/*
 * Wraps Google Play Games sign-in, leaderboards and achievements. Start activates the platform
 * only when IsActive is set, and it starts a silent sign-in only when IsAuthenticate is also set
 * and no user is signed in. The UI methods sign in first when needed and open their screen only if
 * sign-in succeeds. Reporting methods return without doing anything when no user is signed in.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;
using Rooster;

public class GPSManager : SingletonGame<GPSManager>
{
	public bool IsActive;

	public bool IsAuthenticate;

	/// <summary>
	/// Index 0 receives level progress from PutLevel, and index 1 receives coin totals from
	/// PutHighestScore.
	/// </summary>
	public List<string> LeaderBoards;

	// Use this for initialization
	void Start ()
	{
		if (IsActive) {
			PlayGamesPlatform.Activate ();
			if (IsAuthenticate) {
                if (!PlayGamesPlatform.Instance.IsAuthenticated())
                {
                    Authenticate(null);
                }
				
			}
		}
	}

	void Authenticate (System.Action callback)
	{
		// The callback runs only on success, so a failed or cancelled sign-in opens no UI.
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				if (callback != null) {
					callback ();
				}
			}
		});
	}

	public void AuthenticateAndShowLeaderBoard ()
	{
		if (!PlayGamesPlatform.Instance.IsAuthenticated ()) {
			Authenticate (ShowAllLeaderBoard);
		} else {
			ShowAllLeaderBoard ();
		}
	}

	public void ShowLeaderBoard (string leaderBoard)
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI (leaderBoard);
	}

	public void ShowAllLeaderBoard ()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI ();
	}

	public void UnLockAchievement (string achievement, System.Action callBackSuccess)
	{
		if (!PlayGamesPlatform.Instance.IsAuthenticated ())
			return;
		
		PlayGamesPlatform.Activate ();
		Social.ReportProgress (achievement, 100, (bool success) => {
			if (success) {
				if (callBackSuccess != null) {
					callBackSuccess ();
				}
			}
		});
	}

	public void ShowAchievementUI ()
	{
		if (!PlayGamesPlatform.Instance.IsAuthenticated ()) {
			Authenticate (Social.ShowAchievementsUI);
		} else {
			Social.ShowAchievementsUI ();
		}
	}

	public void PutScore (long score, string leaderBoard)
	{
		if (!PlayGamesPlatform.Instance.IsAuthenticated ())
			return;

		PlayGamesPlatform.Activate ();
		Social.ReportScore (score, leaderBoard, (bool success) => {
		});
	}


	public void PutLevel (int world, int level)
	{
		// Ranks progress as seven levels per world, so world 3, level 4 gives 7*2+4 = 18.
		int numScore = 7 * (world - 1) + level;
		PutScore (numScore, LeaderBoards [0]);
	}

	public void PutHighestScore ()
	{
		int numScore = 0;
		// Sums the best coin count over a fixed grid of worlds 1–7 and levels 1–7, which is 49
		// entries.
		for (int i = 1; i <= 7; i++) {
			for (int j = 1; j <= 7; j++) {
				numScore += GameSharedPref.GetMaxCoinLevel (i, j);	
			}
		}
		PutScore (numScore, LeaderBoards [1]);
	}


}
