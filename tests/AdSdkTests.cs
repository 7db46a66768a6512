// Tests of the studio's ad SDK against the ad server stand-in: the update popup, banner cycling with its logs, more games and the exit popup.
using System.Linq;
using Rooster;
using UnityEngine;
using Xunit;

public class AdSdkTests : GameTest
{
	public AdSdkTests ()
	{
		RoosterPopupUpdate.IsShow = false;
		RoosterPopupExit.IsShow = false;
	}

	// The query of each log request, in order, as the ad server printed it (the form fields too, for a POST).
	string[] ServerLog ()
	{
		const string Prefix = "[ad server] log ";
		return Out.Split ('\n').Where (l => l.StartsWith (Prefix)).Select (l => l.Substring (Prefix.Length).TrimEnd ('\r')).ToArray ();
	}

	bool Logged (string type, string detail)
	{
		return ServerLog ().Any (q => q.Contains ("=" + type + "&") && q.Contains ("=" + detail + "&"));
	}

	[Fact]
	public void Menu_fetches_the_game_info_and_shows_the_update_popup ()
	{
		Load (MENU);
		Wait (0.5f);
		RoosterPopupUpdate popup = Get<RoosterPopupUpdate> ();
		Assert.True (RoosterPopupUpdate.IsShow);
		Assert.Equal (Vector3.zero, popup.transform.position);
		Assert.False (string.IsNullOrEmpty (popup.txtMessage.text));
		Cmd ("click UpdateCancel");
		Assert.False (RoosterPopupUpdate.IsShow);
		Assert.DoesNotContain ("Application.Quit", Out);
	}

	[Fact]
	public void Banner_cycles_through_the_served_games_and_logs_each_view_and_click ()
	{
		Load (MENU);
		Wait (0.5f);
		ItemAd banner = Host.Find ("Banner").GetComponent<ItemAd> ();
		Assert.Equal ("ad-1", banner.gameAd._id);
		// The image the server served is shown (a failed download would show the fallback resource, which the host does not register).
		Assert.NotNull (banner.GetComponent<UITexture> ().mainTexture);
		Wait (5);
		Assert.Equal ("ad-2", banner.gameAd._id);
		Cmd ("click Banner");
		Assert.True (Logged (LogType.VIEW_LOG, "ad-1") && Logged (LogType.VIEW_LOG, "ad-2"));
		Assert.True (Logged (LogType.CLICK_LOG, "ad-2"));
		Assert.Contains ("Application.OpenURL", Out);

		// A second ad request before the first answer: the banner goes on from its stored place, one game each change.
		Load (MENU);
		Get<RoosterAdManager> ().LoadAd ();
		Wait (0.5f);
		banner = Host.Find ("Banner").GetComponent<ItemAd> ();
		Assert.Equal ("ad-1", banner.gameAd._id);
		Wait (5);
		Assert.Equal ("ad-2", banner.gameAd._id);
	}

	[Fact]
	public void More_games_lists_the_served_games_and_the_exit_popup_shows_an_ad ()
	{
		Load (Host.MORE_GAMES);
		Wait (0.5f);
		Cmd ("click UpdateCancel");
		MoreGameItem[] rows = Object.FindObjectsOfType<MoreGameItem> ();
		Assert.Equal (3, rows.Length);
		Assert.Contains (rows, r => r.adId == "ad-3" && r.txtName.text.Length > 0);
		Assert.Contains (ServerLog (), q => q.Contains ("=" + LogType.MOREGAME_LOG + "&"));

		Cmd ("key Escape", "keyup Escape");
		Assert.True (RoosterPopupExit.IsShow);
		Assert.Contains (ServerLog (), q => q.Contains (LogType.EXIT_GAME_LOG));
		Cmd ("click ExitTry");
		Assert.Contains (ServerLog (), q => q.Contains (LogType.EXIT_GAME_CLICK_LOG));
		Cmd ("click ExitCancel", "call MoreGameManager.OnClickBack");
		Assert.False (RoosterPopupExit.IsShow);
		Assert.Equal (MENU, Engine.ActiveScene);
	}
}
