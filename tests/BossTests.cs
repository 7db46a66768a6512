// Tests of the boss levels: a killed boss gives its stars and the next world, boss blows and path shots, the world-3 boss's anchor cycle, the world-2 boss's moves.
using System.Collections.Generic;
using System.Linq;
using Rooster;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
	/// <summary>
	/// Runs once per world, with level 7 as each world's boss level; the boss is picked from
	/// LevelManager's five boss fields by world - 1, so world 1 takes BossTenshinhan and world 5
	/// takes Boss5.
	/// </summary>
	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	[InlineData (3)]
	[InlineData (4)]
	[InlineData (5)]
	public void A_killed_boss_shows_its_stars_then_victory_and_opens_the_next_world (int world)
	{
		StartLevel (world, 7);
		LevelManager lm = LevelManager.Instance;
		EnemyBase boss = new EnemyBase[] { lm.BossTenshinhan, lm.BossPicollo, lm.BossVegeta, lm.Boss4, lm.Boss5 }[world - 1];
		Assert.Equal (D ("ODokcw=="), BossHP.Instance.transform.parent.name);
		List<float> bar = new List<float> ();
		// A short walk to the right first, so the hero is in reach before the blows start.
		Cmd ("wait 0.1", "press buttonRight", "wait 0.3", "release buttonRight");
		// At most four blows, stopping once the boss HP is zero; the 0.48 s after each S press
		// lets that blow finish before the next one, and the bar width is read after each.
		for (int i = 0; i < 4 && boss.HP > 0; i++) {
			Cmd ("key S", "keyup S", "wait 0.48");
			bar.Add (BossHP.Instance.bar.ClipRect.width);
		}
		// Two blows empty the bar: half after the first, zero after the second, so the loop ends
		// after two rounds.
		Assert.Equal (new[] { 0.5f, 0f }, bar);
		Assert.Contains (" shown=0\n", Host.Show ());

		UIMainManager ui = UIMainManager.Instance;
		PopupFinishBoss popup = ui.popupFinishBoss.GetComponent<PopupFinishBoss> ();
		Wait (1.3f);
		// No shot that was pending at death fires after it.
		Assert.Empty (Object.FindObjectsOfType<BulletBoss> ());
		// The killing blow came 0.48 s before this wait, so the popup is still hidden at about
		// 1.78 s and has to be open by about 2.08 s, after the next 0.3 s wait.
		Assert.False (ui.popupFinishBoss.activeSelf, "stars popup before 2 s");
		Wait (0.3f);
		Assert.True (ui.popupFinishBoss.activeSelf);
		// The number of lit stars equals the world number: world 3 lights three.
		Assert.Equal (world, popup.stars.Count (s => s.activeSelf));
		// A first receive click while the stars are still showing must not open the victory popup
		// yet.
		Cmd ("call PopupFinishBoss.OnClickRecieve");
		Assert.False (ui.popupVictory.activeSelf);

		Wait (3.5f);
		// After the 3.5 s wait, mainFull is on only for world 5, the last boss.
		Assert.Equal (world == 5, popup.mainFull.activeSelf);
		Cmd ("call PopupFinishBoss.OnClickRecieve");
		Assert.True (ui.popupVictory.activeSelf);
		Assert.False (ui.popupDefeat.activeSelf, "defeat popup");
		// The victory opens the world after this one: world 2 leaves 3 as the max world.
		Assert.Equal (world + 1, GameSharedPref.GetMaxWorld ());
	}

	[Fact]
	public void A_melee_box_under_a_boss_hurts_and_a_path_shot_stopped_by_a_wall_leaves_its_next_use_alone ()
	{
		StartLevel (2, 7);
		BossPicollo boss = LevelManager.Instance.BossPicollo;
		Transform goku = ControllerManager.GetSongoku ().transform;
		int lives = ControllerManager.Instance.totalLife;
		// A trigger box tagged as a fighting hit, parented to the boss and placed on the hero, has
		// to take a life within 0.1 s.
		GameObject fist = new GameObject ("fist");
		fist.tag = Tags.BULLET_FIGHTING;
		fist.transform.parent = boss.transform;
		fist.transform.position = goku.position;
		fist.AddComponent<BoxCollider2D> ().isTrigger = true;
		Wait (0.1f);
		Assert.True (ControllerManager.Instance.totalLife < lives);

		string prefab = D ("OC0YQg0BAicBBwYvM0sECRUS");
		Vector3 at = new Vector3 (-8, 8, 0);
		BulletBoss shot = PoolUtils.Spawn<BulletBoss> (prefab, at, Quaternion.identity);
		// Once the shot is on its path and hits the ceiling, it goes back to the pool, so the next
		// Spawn hands back the same instance; a second later it must still be active at the spawn
		// point, with none of the stopped path movement carried into the reuse.
		shot.MovePath (10);
		Wait (0.1f);
		shot.OnTriggerEnter2D (Host.Find ("ceiling").GetComponent<Collider2D> ());
		Assert.Same (shot, PoolUtils.Spawn<BulletBoss> (prefab, at, Quaternion.identity));
		Wait (1);
		Assert.True (shot.gameObject.activeSelf);
		Assert.Equal (at, shot.transform.position);
	}

	[Fact]
	public void Vegeta_goes_through_its_anchors_in_the_stand_loop_order ()
	{
		StartLevel (3, 7);
		BossVegeta boss = LevelManager.Instance.BossVegeta;
		// The hero out of the fight: Hurt ignores him while he transforms.
		ControllerManager.GetSongoku ().isSaiyan = true;
		Transform[] anchors = { boss.stand1, boss.stand2, boss.stand3, boss.fly1, boss.fly2, boss.fly3 };
		List<string> seen = new List<string> ();
		// Steps up to 1000 frames and records each anchor the boss reaches within 0.01, skipping a
		// repeat of the last one, until seven names are in.
		for (int i = 0; i < 1000 && seen.Count < 7; i++) {
			Engine.Step ();
			Transform at = anchors.FirstOrDefault (p => Vector3.Distance (p.position, boss.transform.position) < 0.01f);
			if (at != null && (seen.Count == 0 || seen[seen.Count - 1] != at.name))
				seen.Add (at.name);
		}
		Assert.Equal (new[] { "stand1", "stand3", "fly1", "fly2", "fly3", "stand2", "stand1" }, seen);
	}

	[Fact]
	public void Picollo_follows_the_detected_player_jumps_a_kame_strikes_within_reach_and_takes_one_hit_per_half_second ()
	{
		StartLevel (2, 7);
		BossPicollo boss = LevelManager.Instance.BossPicollo;
		Transform goku = ControllerManager.GetSongoku ().transform;
		Wait (0.5f);
		// Within half a second the boss has moved left from its start.
		Assert.True (boss.transform.position.x < 6.5f);

		// After the hero walks left for a second, the boss stays still for half a second and ends
		// more than 4 units right of him, so it follows only while it detects him.
		Cmd ("press buttonLeft", "wait 1", "release buttonLeft", "wait 0.3");
		float x = boss.transform.position.x;
		Wait (0.5f);
		Assert.Equal (x, boss.transform.position.x);
		Assert.True (x > goku.position.x + 4);

		Cmd ("press buttonRight", "release buttonRight");
		PoolUtils.Spawn (D ("OC0ITww5"), goku.position, Quaternion.identity);
		Cmd ("wait 0.3", "key A", "keyup A");
		float top = 0;
		// Keeps the highest boss y over 40 frames after the pooled object is spawned at the hero
		// and A is pressed; it has to pass 1 while the HP stays at 80.
		for (int i = 0; i < 40; i++) {
			Engine.Step ();
			top = Mathf.Max (top, boss.transform.position.y);
		}
		Assert.True (top > 1);
		Assert.Equal (80, boss.HP);

		int lives = ControllerManager.Instance.totalLife;
		// Half a unit left of the boss, the hero has to lose a life within 1.5 s.
		goku.position = boss.transform.position + Vector3.left * 0.5f;
		Wait (1.5f);
		Assert.True (ControllerManager.Instance.totalLife < lives);
		// Two Hurt calls in a row count as one hit, 80 to 40; after 0.52 s a third takes it to 0.
		boss.Hurt ();
		boss.Hurt ();
		Assert.Equal (40, boss.HP);
		Wait (0.52f);
		boss.Hurt ();
		Assert.Equal (0, boss.HP);
		Assert.DoesNotContain ("Exception", Out);
	}
}
