// Tests of playing a normal level: the start, the controls, the timer, pick-ups, enemies, traps, pits, the result popups, pause and help.
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	static ControllerManager CM { get { return ControllerManager.Instance; } }

	static Songoku Hero { get { return CM.songoku; } }

	static UIMainManager UI { get { return UIMainManager.Instance; } }

	static GameObject Obj (string name)
	{
		return Host.Find (name);
	}

	static void Put (float x, float y)
	{
		Hero.transform.position = new Vector3 (x, y, 0);
	}

	static bool OnScreen (Component c)
	{
		return c.transform.localPosition.x < 10;
	}

	static int Icons ()
	{
		return CM.lifeList.Count (l => l.gameObject.activeSelf);
	}

	static int Hearts ()
	{
		return CM.lifeList.Count (l => l.child.activeInHierarchy);
	}

	// Off the floor into the bottom area, which has no reborn point.
	static void FallOut ()
	{
		Put (45, -7);
		Wait (1.5f);
	}

	[Fact]
	public void Start_spawns_the_hero_at_the_begin_point_and_shows_the_hud_tutorial_and_backgrounds ()
	{
		StartLevel (1, 1);
		Assert.Equal (GameSharedPref.GetCoin ().ToString (), CM.txtCoin.text);
		Assert.Equal ("0", CM.bean.text);
		Assert.Equal (GameSharedPref.GetLife (), Icons ());
		Assert.Equal (GameSharedPref.GetLife (), Hearts ());
		Assert.True (Obj ("bg1").activeSelf && CM.tutorial.activeSelf && OnScreen (CM.buttonFire));

		// The arena of world 2, whose begin point is off the origin.
		StartLevel (2, 7);
		Assert.Equal (Obj ("BeginPoint").transform.position, Hero.transform.position);
		Assert.Same (Hero.GetComponent<SongokuController2D> (), CM.songokuController);
		Put (-3, 0);
		Engine.Step ();
		Assert.Equal (-3, SmoothFollow.Instance.transform.position.x, 2);
		Assert.True (Obj ("bg2").activeSelf);
		Assert.DoesNotContain (Engine.SceneObjects, g => g.name == "bg1" && g.activeSelf);
		Assert.False (CM.tutorial.activeSelf || OnScreen (CM.buttonFire));
	}

	[Fact]
	public void Buttons_and_arrow_keys_move_jump_fight_and_fire ()
	{
		StartLevel (1, 1);
		Cmd ("press buttonSkip", "wait 0.1", "press buttonRight", "wait 0.5", "release buttonRight");
		float x = Hero.transform.position.x;
		Wait (0.3f);
		Assert.True (x > 2 && Hero.transform.position.x - x < 0.2f);
		Cmd ("key LeftArrow", "wait 0.5", "keyup LeftArrow");
		Assert.True (Hero.transform.position.x < x - 2);

		Cmd ("press buttonJump", "wait 0.3");
		Assert.True (Hero.transform.position.y > 1.5f);
		Cmd ("release buttonJump", "wait 1");
		Assert.Equal (0, Hero.transform.position.y, 2);

		Cmd ("key S", "keyup S");
		Assert.True (Hero.boxFighting.activeSelf);
		Wait (0.3f);
		Assert.False (Hero.boxFighting.activeSelf);

		Assert.False (OnScreen (CM.buttonFire));
		CM.UpdateBeam (1, null);
		Assert.True (OnScreen (CM.buttonFire));
		Cmd ("press buttonFire", "release buttonFire");
		Assert.Single (Object.FindObjectsOfType<BulletKame> ());
		Assert.Equal ("0", CM.bean.text);
		Assert.False (OnScreen (CM.buttonFire));
	}

	[Fact]
	public void Timer_plays_the_hurry_music_at_ten_and_kills_the_hero_at_zero ()
	{
		StartLevel (1, 1);
		LevelManager.Instance.time = 10;
		Wait (1.1f);
		Transform sound = Rooster.SoundManager.Instance.transform;
		Assert.True (sound.Find (D ("FwYASz4QHwYF")).GetComponent<AudioSource> ().isPlaying);
		Assert.False (sound.Find (D ("MBsMSQQ7Nw==")).GetComponent<AudioSource> ().isPlaying);
		Wait (9);
		Assert.False (Hero.isDie);
		Wait (1);
		Assert.True (Hero.isDie);
		Wait (1.1f);
		Assert.True (UI.popupDefeat.activeSelf);
		Assert.Null (Get<PopupSettings> ());
	}

	[Fact]
	public void Coin_life_and_beam_pickups_count_and_show_and_skip_keeps_fire_with_a_beam ()
	{
		StartLevel (1, 1);
		Put (3, 0);
		Wait (0.5f);
		Assert.Equal (1, CM.totalCoinEat);
		Assert.Equal ("101", CM.txtCoin.text);
		Assert.Equal (101, GameSharedPref.GetCoin ());

		Cmd ("call Songoku.Hurt");
		Assert.Equal (1, Hearts ());
		Put (47, 0);
		Wait (0.1f);
		Assert.Equal (2, Hearts ());
		Put (48, 0);
		Wait (0.1f);
		Assert.Equal ("1", CM.bean.text);
		Assert.True (OnScreen (CM.buttonFire));
		Cmd ("press buttonSkip", "wait 0.1");
		Assert.True (OnScreen (CM.buttonFire));
	}

	[Fact]
	public void Box_breaks_only_from_below_and_drops_its_coins ()
	{
		StartLevel (1, 1);
		Box box = Obj ("box").GetComponent<Box> ();
		// Beside it, then on top of it.
		Put (8.5f, 2);
		Wait (0.1f);
		Put (8, 3.1f);
		Wait (0.1f);
		Assert.True (box.gameObject.activeSelf);
		Put (8, 0);
		Cmd ("wait 0.3", "press buttonJump", "wait 0.3");
		Assert.False (box.gameObject.activeSelf);
		Wait (0.3f);
		Assert.Equal (box.rewardCoin, CM.totalCoinEat);
	}

	[Fact]
	public void Jump_pad_throws_the_hero_up_to_the_high_coin ()
	{
		StartLevel (1, 1);
		Put (12, 0);
		float top = 0;
		for (int i = 0; i < 50; i++) {
			Engine.Step ();
			top = Mathf.Max (top, Hero.transform.position.y);
		}
		Assert.True (top > 4, "top " + top);
	}

	[Fact]
	public void Enemies_hurt_on_contact_die_on_a_stomp_and_the_shell_takes_two ()
	{
		StartLevel (1, 1);
		EnemyAI walker = Obj ("walker").GetComponent<EnemyAI> ();
		EnemyAI shell = Obj ("shell").GetComponent<EnemyAI> ();
		Put (17, 0);
		Cmd ("press buttonRight", "wait 0.5", "release buttonRight");
		Assert.Equal (1, CM.totalLife);

		Put (shell.transform.position.x, 1);
		Wait (0.2f);
		Assert.True (shell.isSermi && !shell.isDie);
		Wait (0.8f);
		Put (shell.transform.position.x, 1);
		Wait (0.2f);
		Assert.True (shell.isDie);

		Wait (0.8f);
		Put (walker.transform.position.x, 1);
		Wait (0.2f);
		Assert.True (walker.isDie);
		Assert.Equal (1, CM.totalLife);
	}

	[Fact]
	public void Traps_sleep_until_the_camera_reaches_their_group_and_hurt ()
	{
		StartLevel (1, 1);
		Transform saw = Obj ("saw").transform;
		Wait (0.1f);
		float y = saw.position.y;
		Wait (2);
		Assert.Equal (y, saw.position.y);
		Assert.Empty (Object.FindObjectsOfType<BulletTreeGun> ());
		Put (58, 0);
		Wait (2);
		Assert.True (saw.position.y > y + 0.5f);
		Assert.NotEmpty (Object.FindObjectsOfType<BulletTreeGun> ());

		Put (67, 0);
		Wait (0.1f);
		Assert.Equal (1, CM.totalLife);
		// The drop platform falls a second after the hero steps on it, and is back and standing four seconds later.
		Transform drop = Obj ("platformDrop").transform;
		Vector3 start = drop.position;
		Put (76.5f, 0);
		Wait (1.6f);
		Assert.True (drop.position.y < start.y - 0.5f);
		Put (80, 0);
		Wait (4);
		Assert.Equal (start, drop.position);

		// The second layout (even levels): the blades, the rock and the first spider turn or climb from the start, the hedgehog
		// and the tree monster bite, the tree guns fire one volley (1 + 1 + 3 + 8 + 1 bullets: normal, physic, three ways, all
		// round, up), the drop traps and the second spider come down once the hero crosses their line, the platform sinks
		// under him, a kame brings the trap in the way down, and each shooter fires (the stone thrower told by its detector).
		StartLevel (1, 2);
		// Six lives, so that the bites and stray bullets leave the hero standing.
		GameSharedPref.SetLife (4);
		CM.UpdateLife (4, null);
		TrapSpider[] spiders = Object.FindObjectsOfType<TrapSpider> ();
		Transform[] turning = { Obj ("blade").transform, Obj ("swingSaw").transform, Obj ("rock").transform, spiders[0].spider };
		Transform[] falling = { spiders[1].spider, Obj ("block").transform, Obj ("sawDrop").transform, Obj ("platformSink").transform,
			Obj ("toEnemy").transform };
		Vector3[] at = turning.Select (t => t.position).ToArray ();
		float[] ys = falling.Select (t => t.position.y).ToArray ();
		// At the hedgehog, where the camera wakes the tree guns.
		Put (8, 0);
		Wait (1.8f);
		// Half way over, the swinging saw is off to one side of its pivot.
		float side = turning[1].position.x - turning[1].parent.position.x;
		Assert.Equal (14, Object.FindObjectsOfType<BulletTreeGun> ().Length);
		Wait (0.4f);
		for (int i = 0; i < at.Length; i++)
			Assert.NotEqual (at[i], turning[i].position);
		int lives = CM.totalLife;
		Assert.True (lives < 6);
		Put (56, 0);
		Wait (1.3f);
		// On its way back it comes down on that same side.
		Assert.True (side * (turning[1].position.x - turning[1].parent.position.x) > 0);
		Wait (0.7f);
		Assert.True (CM.totalLife < lives);
		// Under the lines of the second spider, the block and the saw, on the platform, then at the beam to fire.
		foreach (float x in new[] { 31f, 37, 43, 64, 69 }) {
			Put (x, 0.1f);
			Wait (0.2f);
		}
		Cmd ("press buttonFire", "release buttonFire");
		Put (87, 0);
		Wait (0.1f);
		BulletEnemy[] shots = Object.FindObjectsOfType<BulletEnemy> ();
		foreach (float x in new[] { 84f, 88, 92 })
			Assert.Contains (shots, b => Mathf.Abs (b.transform.position.x - x) < 1);
		Wait (1);
		for (int i = 0; i < ys.Length; i++)
			Assert.True (falling[i].position.y < ys[i] - 0.5f, falling[i].name);
		// Back on the platform, it keeps sinking while he stays on it, after he has come to rest too.
		Put (64, falling[3].position.y + 0.35f);
		Wait (0.6f);
		float sunk = falling[3].position.y;
		Wait (1);
		Assert.True (falling[3].position.y < sunk - 0.5f);
	}

	[Fact]
	public void Pit_puts_the_hero_back_for_a_life_and_kills_without_a_reborn_point_or_a_spare_life ()
	{
		StartLevel (1, 1);
		Put (41.5f, -1);
		Wait (0.5f);
		Assert.Equal (new Vector3 (39, 0, 0), Hero.transform.position);
		Assert.Equal (1, CM.totalLife);
		Put (41.5f, -1);
		Wait (0.5f);
		Assert.True (Hero.isDie);
		Assert.NotEqual (39, Hero.transform.position.x);

		StartLevel (1, 1);
		Put (45, -7);
		Wait (0.5f);
		Assert.True (Hero.isDie);
	}

	[Fact]
	public void Defeat_relifes_once_by_video_at_the_relife_flag ()
	{
		StartLevel (1, 1);
		Put (45, 0);
		Wait (0.1f);
		FallOut ();
		Assert.True (UI.popupDefeat.activeSelf);
		Cmd ("call PopupDefeat.OnClickShop");
		Assert.False (UI.popupDefeat.activeSelf || UI.uiRoot.activeSelf);
		Assert.Equal (new Vector3 (45, 0, 0), Hero.transform.position);
		Assert.False (Hero.isDie);
		Assert.Equal (1, Hearts ());

		FallOut ();
		Cmd ("call PopupDefeat.OnClickShop");
		Assert.Equal (D ("MAAfXBhFVjwBAVURBEBDAw8fCkkRSxwcGAJMCgwMHEMfCFxBEAMXAA=="), Get<PopupConfirm> ().txtMessage.text);
		Assert.True (UI.popupDefeat.activeSelf);
	}

	[Fact]
	public void Defeat_home_map_and_replay_load_their_scenes ()
	{
		foreach (string[] pick in new[] { new[] { "Home", MENU }, new[] { "Map", MAP }, new[] { "Replay", GAME } }) {
			StartLevel (1, 1);
			FallOut ();
			Cmd ("call PopupDefeat.OnClick" + pick[0]);
			Assert.Equal (pick[1], Engine.ActiveScene);
		}
		Engine.Step ();
		Assert.False (Hero.isDie || UI.popupDefeat.activeSelf);
	}

	[Fact]
	public void Goal_opens_the_victory_popup_records_the_coins_and_opens_the_next_level ()
	{
		StartLevel (1, 1);
		Put (3, 0);
		Wait (0.5f);
		Put (95, 0);
		Wait (1);
		Assert.True (UI.popupVictory.activeSelf);
		int coins = LevelManager.Instance.MaxCoinLevel ();
		Assert.Equal (coins.ToString (), Get<PopupVictory> ().txtCoin.text);
		Assert.Equal (coins, GameSharedPref.GetMaxCoinLevel (1, 1));
		Assert.Equal (2, GameSharedPref.GetLevelInWorld (1));
	}

	[Fact]
	public void Pause_stops_time_music_comes_back_on_resume_goes_on_and_home_loads_the_menu ()
	{
		StartLevel (1, 1);
		Cmd ("press buttonPause");
		Assert.Null (Get<PopupSettings> ());
		Wait (0.1f);
		Assert.NotNull (Get<PopupSettings> ());
		Assert.Equal (0, Time.timeScale);
		Cmd ("call PopupSettings.OnClickMusic", "call PopupSettings.OnClickMusic");
		Assert.True (Rooster.SoundManager.Instance.transform.Find (D ("MBsMSQQ7NA==")).GetComponent<AudioSource> ().isPlaying);
		Cmd ("call PopupSettings.OnClickResume");
		Assert.Equal (1, Time.timeScale);
		Assert.False (UI.uiRoot.activeSelf);

		Cmd ("press buttonPause", "wait 0.1", "call PopupSettings.OnClickHome");
		Assert.Equal (MENU, Engine.ActiveScene);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void Help_panel_shows_the_first_text_until_hidden ()
	{
		StartLevel (1, 1);
		PanelHelp help = Get<PanelHelp> ();
		help.Show ("jump over the pit");
		help.Show ("mind the saw");
		Assert.Equal ("jump over the pit", help.txtHelp.text);
		Assert.Equal (new Vector3 (0, -2.76f, 10), help.transform.localPosition);
		help.Hide ();
		Assert.Equal (new Vector3 (0, -10, 10), help.transform.localPosition);
	}

	// ---- rules ----

	[Fact]
	public void UpdateLife_caps_at_the_stored_lives_and_kills_at_zero_and_UpdateBeam_shows_fire_above_zero ()
	{
		StartLevel (3, 2);
		CM.UpdateLife (3, null);
		Assert.Equal (GameSharedPref.GetLife (), CM.totalLife);
		CM.UpdateLife (-1, null);
		Assert.False (Hero.isDie);
		CM.UpdateLife (-1, null);
		Assert.True (Hero.isDie);
		Assert.Equal (0, Hearts ());

		CM.UpdateBeam (2, null);
		CM.UpdateBeam (-1, null);
		Assert.True (OnScreen (CM.buttonFire));
		Assert.Equal ("1", CM.bean.text);
		CM.UpdateBeam (-1, null);
		Assert.False (OnScreen (CM.buttonFire));
	}

	[Fact]
	public void MaxCoinLevel_adds_thirty_percent_of_the_time_left_rounded ()
	{
		StartLevel (1, 1);
		CM.totalCoinEat = 12;
		LevelManager.Instance.time = 50;
		Assert.Equal (27, LevelManager.Instance.MaxCoinLevel ());
		CM.totalCoinEat = 0;
		LevelManager.Instance.time = 2;
		Assert.Equal (1, LevelManager.Instance.MaxCoinLevel ());
	}
}
