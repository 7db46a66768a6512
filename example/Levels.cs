// The host's level prefabs: two layouts for the normal levels (odd and even), a boss arena for each world's boss level, the boss HP bar.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Path;
using PathologicalGames;
using UnityEngine;

public static class Levels
{
	public const int LEVELS = 7, BOSS_WORLDS = 5;

	// For each world a player can open (the map keeps the worlds after the last boss locked): the first layout under the odd
	// normal levels' names and the second under the even ones, and the world's arena under its seventh level; then the boss HP bar.
	public static void Register ()
	{
		GameObject normal = Make.Asset (Normal ()), second = Make.Asset (Second ());
		for (int w = 1; w <= BOSS_WORLDS; w++) {
			for (int l = 1; l < LEVELS; l++)
				Engine.RegisterResource (Make.D ("LwobSw0=") + w + "-" + l, l % 2 == 0 ? second : normal);
			Engine.RegisterResource (Make.D ("LwobSw0=") + w + "-" + LEVELS, Make.Asset (Arena (w)));
		}
		Engine.RegisterResource (Make.D ("Kx8vQRIX"), Make.Asset (Make.Add<BossHP> (Make.D ("Kx8vQRIX")).gameObject));
	}

	// ---- pieces ----

	// Floor from x0 to x1, its top at y 0, two deep.
	static void Floor (Transform p, float x0, float x1)
	{
		Make.Solid ("ground", p, (x0 + x1) / 2, -1, x1 - x0, 2, Layers.GROUND);
	}

	// A wall standing on the floor at x (on the kame layer: kame shots and walking enemies stop on it).
	static void Wall (Transform p, float x, float h)
	{
		Make.Solid ("wall", p, x, h / 2, 1, h, Layers.KAME);
	}

	// A placed pick-up: trigger box and kinematic body.
	static T Item<T> (string name, Transform p, float x, float y) where T : Component
	{
		GameObject go = Make.Obj (name, p, x, y);
		Make.Box (go, 0.5f, 0.5f, true);
		go.AddComponent<Rigidbody2D> ().isKinematic = true;
		return go.AddComponent<T> ();
	}

	// A trap piece: trigger box tagged as a trap on the trap layer.
	static T Trap<T> (string name, Transform p, float x, float y, float w, float h) where T : TrapBase
	{
		return Make.Fill (Sharp (Make.Obj (name, p, x, y), w, h).AddComponent<T> ());
	}

	// Makes go hurt the hero on contact: a trigger box of that size, tagged as a trap, on the trap layer.
	static GameObject Sharp (GameObject go, float w, float h)
	{
		go.tag = Tags.TRAP;
		go.layer = Layers.TRAP;
		Make.Box (go, w, h, true);
		return go;
	}

	// A platform trap: a solid kinematic body (its top at y + 0.25) and a sensor on top that tells it the hero stands there.
	static T Platform<T> (string name, Transform p, float x, float y, float w) where T : TrapBase
	{
		GameObject go = Make.Solid (name, p, x, y, w, 0.5f, Layers.GROUND);
		go.AddComponent<Rigidbody2D> ().isKinematic = true;
		go.GetComponent<Rigidbody2D> ().gravityScale = 0;
		Make.Box (Make.Obj ("sensor", go.transform, 0, 0.35f), w, 0.3f, true);
		return go.AddComponent<T> ();
	}

	// A tree gun (no body of its own) firing from a tip under it in the given way (three ways 30 degrees apart when it fans).
	static void TreeGun (Transform p, float x, float y, AttackType type)
	{
		TrapTreeGun tree = Make.Obj ("treeGun", p, x, y).AddComponent<TrapTreeGun> ();
		tree.gameObject.AddComponent<tk2dSpriteAnimator> ();
		tree.bullet = GameScenes.TreeBullet;
		tree.gunTip = Point ("gunTip", tree.transform, 0, -0.5f);
		tree.prefixAnim = "tree";
		tree.timeAttack = 1.5f;
		tree.speedBullet = 4;
		tree.attackType = type;
		tree.numberDirectionBullet = 3;
		tree.angle = 30;
	}

	static Transform Point (string name, Transform p, float x, float y)
	{
		return Make.Obj (name, p, x, y).transform;
	}

	// An enemy (feet pivot), asleep until the camera wakes it.
	static EnemyAI Enemy (string name, Transform p, float x, EnemyAIType type, float hp)
	{
		GameObject go = Make.Obj (name, p, x, 0);
		go.tag = Tags.ENEMY;
		go.layer = Layers.ENEMY;
		Make.Box (go, 0.8f, 0.8f, true, true);
		go.AddComponent<SkeletonAnimation> ();
		go.AddComponent<MeshRenderer> ();
		go.AddComponent<PlatformerMotor2D> ().groundSpeed = 2;
		go.AddComponent<EnemyController2D> ();
		go.AddComponent<Player> ();
		EnemyHPBar bar = Make.Fill (go.AddComponent<EnemyHPBar> ());
		bar.barMain.SetActive (false);
		go.AddComponent<TargetTracker> ().range = 4;
		EnemyAI ai = go.AddComponent<EnemyAI> ();
		ai.aiType = type;
		ai.HP = hp;
		ai.deathAnimation = "death";
		ai.groundLayerMask = 1 << Layers.GROUND | 1 << Layers.KAME;
		ai.bullet = GameScenes.EnemyBullet;
		ai.bulletSpeed = 4;
		ai.rewardCoin = 1;
		return ai;
	}

	// ---- the first normal level (odd levels) ----

	// Left to right: start, coins, item box, jump pad, walking enemy between walls, shooter, pit with a reborn point,
	// relife flag, life, beam, two-stage enemy, trap group (saw, spikes, tree gun, drop platform over a pit without one),
	// falling stones, coins and the goal. The floor's top is y 0.
	static GameObject Normal ()
	{
		// Walls (x, height): low walls the walking enemies turn at.
		Transform lv = Frame (new[] { new Vector2 (-10, 40), new Vector2 (43, 75), new Vector2 (78, 100) }, new[] { new Vector2 (16, 0.5f),
			new Vector2 (24, 0.5f), new Vector2 (49, 0.5f), new Vector2 (55, 0.5f) });
		foreach (Vector2 c in new[] { new Vector2 (3, 0.5f), new Vector2 (4, 0.5f), new Vector2 (5, 0.5f), new Vector2 (12, 5.5f),
			new Vector2 (88, 0.5f), new Vector2 (89, 0.5f), new Vector2 (90, 0.5f) })
			Item<Coin> ("coin", lv, c.x, c.y);

		// Item box: solid first (its bounds are the break test's), then a thin trigger under it that a jump from below meets.
		GameObject boxGo = Make.Solid ("box", lv, 8, 2.6f, 1, 1, Layers.GROUND);
		Make.Box (boxGo, 0.9f, 0.3f, true).offset = new Vector2 (0, -0.65f);
		Box box = boxGo.AddComponent<Box> ();
		box.itemBox = true;
		box.prefix = "box";
		box.maxPre = 4;
		box.rewardCoin = 2;

		JumpPop pop = Make.Fill (Make.Area ("jumpPop", lv, 12, 0.2f, 1, 0.4f, Tags.UNTAGGED).AddComponent<JumpPop> ());
		pop.jumpHeight = 5;

		Enemy ("walker", lv, 20, EnemyAIType.Walk_Detected, 40);
		EnemyAI shooter = Enemy ("shooter", lv, 33, EnemyAIType.Slient_Detected, 80);
		shooter.GetComponent<TargetTracker> ().range = 5;
		shooter.rewardCoin = 2;

		// Pit 1 (x 40..43): falling in costs a life and puts the hero back at the reborn point.
		Make.Area ("pit", lv, 41.5f, -3, 3, 1, Tags.AREA_DEATH).AddComponent<AreaDeath> ().rebornPoint = Point ("rebornPoint", lv, 39, 0);
		GameObject relife = Make.Area ("relife", lv, 45, 1, 0.5f, 2, Tags.CHECK_RELIFE);
		Point ("point", relife.transform, 0, -1);

		Item<Life> ("life", lv, 47, 1);
		Item<Beam> ("beam", lv, 48, 1);
		Enemy ("shell", lv, 52, EnemyAIType.Walk_Detected, 80).isSermiDie = true;

		// The trap group (x 63..81): the camera wakes its traps while it overlaps the group.
		GameObject group = Make.Area ("traps", lv, 72, 3, 18, 8, Make.D ("Nx0MXiYWGRAe"));
		group.AddComponent<TrapGroup> ();
		Transform g = group.transform;
		TrapSaw saw = Trap<TrapSaw> ("saw", g, -8, -2, 0.8f, 0.8f);
		saw.path.Points = new[] { new Vector3 (0, 2.5f, 0) };
		saw.speed = 1.5f;
		saw.rotateSpeed = 1;
		Trap<TrapSpikes> ("spikes", g, -5, -2.75f, 1, 0.5f);
		TreeGun (g, -2, 2, AttackType.Normal);
		// Drop platform over pit 2 (x 75..78): it drops once the hero stands on it.
		Platform<TrapPlatformDrop> ("platformDrop", g, 4.5f, -3.25f, 3);

		TrapStoneCircle stones = Make.Obj ("stones", lv, 84, 8).AddComponent<TrapStoneCircle> ();
		stones.timeSpawn = 3;
		stones.speed = 0.5f;
		return lv.gameObject;
	}

	// A normal level's frame: the level manager, the start at x 0, the floors (x0, x1), the level's end walls and the
	// given ones (x, height), the goal at x 95, and the bottom area that kills.
	static Transform Frame (Vector2[] floors, Vector2[] walls)
	{
		Transform lv = Make.Obj ("Level").transform;
		LevelManager lm = lv.gameObject.AddComponent<LevelManager> ();
		lm.time = 120;
		lm.LimitBeam = 0;
		Make.Obj ("BeginPoint", lv, 0, 0).AddComponent<BeginPoint> ();
		foreach (Vector2 seg in floors)
			Floor (lv, seg.x, seg.y);
		Wall (lv, -10.5f, 10);
		Wall (lv, 100.5f, 10);
		foreach (Vector2 w in walls)
			Wall (lv, w.x, w.y);
		GameObject goal = Make.Area ("goal", lv, 95, 1.5f, 1, 3, Tags.CHECK_POINT);
		goal.AddComponent<CheckPoint> ().path = Make.Obj ("flag", goal.transform).AddComponent<HOPath> ();
		goal.GetComponent<CheckPoint> ().path.Points = new[] { new Vector3 (0, 2, 0) };
		Make.Area ("bottom", lv, 45, -8, 130, 1, Tags.AREA_DEATH).AddComponent<AreaDeath> ();
		return lv;
	}

	// ---- the second normal level (even levels) ----

	// Left to right: a hedgehog against a low wall, a rotor, a swinging saw, a spider that moves by itself and one that
	// waits for the hero, a block and a saw that drop once the hero passes under them, a rock on a turning arm, a tree
	// monster, a sinking platform over a pit, a beam, a trap that falls when shot and three shooters (cannon, follow, stone;
	// the last one told by a detector ahead of it). The five tree guns, one of each attack, hang over the first half.
	static GameObject Second ()
	{
		Transform lv = Frame (new[] { new Vector2 (-10, 61), new Vector2 (67, 100) }, new[] { new Vector2 (9, 0.5f) });
		// Attacking, the hedgehog grows and hurts; the wall behind it stops a hero who does not jump.
		TrapHedgehog hedgehog = Trap<TrapHedgehog> ("hedgehog", lv, 8, 0.5f, 1, 1);
		hedgehog.gameObject.AddComponent<tk2dSpriteAnimator> ();
		hedgehog.prefixAnim = "hedgehog";
		hedgehog.timeAttack = 1;
		hedgehog.scale = true;
		// Turning blades above a walking hero's head: a rotor, a saw swinging over and back, a rock on an arm.
		TrapRotation rotor = Trap<TrapRotation> ("rotor", lv, 14, 3.5f, 0.4f, 0.4f);
		rotor.rotateSpeed = 0.5f;
		Sharp (Make.Obj ("blade", rotor.rotate.transform, 0, 1.6f), 0.6f, 0.6f);
		TrapSawRotation swing = Trap<TrapSawRotation> ("swing", lv, 20, 4.5f, 0.4f, 0.4f);
		swing.timeDelay = 1;
		swing.timeRotation = 1;
		Sharp (Make.Obj ("swingSaw", swing.transform, 0, -2.5f), 0.8f, 0.8f);
		TrapDaLucNang arm = Trap<TrapDaLucNang> ("arm", lv, 50, 4, 0.4f, 0.4f);
		arm.speed = 1;
		Sharp (Make.Obj ("rock", arm.transform, 0, -2.2f), 0.8f, 0.8f);
		// The line down to the floor (a little back) along which the detecting traps look for the hero.
		Vector3 line = new Vector3 (-1.5f, -5.9f, 0);
		// Spiders: each lets itself down on its rope to the floor and back, one at once, one when the hero crosses its line.
		foreach (SpiderType type in new[] { SpiderType.AutoMove, SpiderType.DetectMove }) {
			TrapSpider spider = Trap<TrapSpider> ("spider" + type, lv, type == SpiderType.AutoMove ? 26 : 32, 5, 0.4f, 0.4f);
			spider.type = type;
			spider.speed = 1;
			spider.timeDelay = 1;
			spider.scaleRope = 4;
			spider.spider.localPosition = spider.begin.localPosition = Vector3.down;
			Sharp (spider.spider.gameObject, 0.6f, 0.6f);
			spider.end.localPosition = line;
			spider.layerMask = 1 << Layers.PLAYER;
		}
		// A block and a saw that fall once the hero crosses the line under them; the saw spins as it falls.
		TrapLineCast block = Trap<TrapLineCast> ("block", lv, 38, 5, 1, 1);
		block.type = TrapLineCastType.Drop;
		block.gameObject.AddComponent<Rigidbody2D> ().gravityScale = 0;
		block.pointEnd.localPosition = line;
		block.layerMask = 1 << Layers.PLAYER;
		TrapSawDrop sawDrop = Trap<TrapSawDrop> ("sawDrop", lv, 44, 5, 0.8f, 0.8f);
		sawDrop.drop = sawDrop.usePhysic = true;
		sawDrop.gameObject.AddComponent<Rigidbody2D> ().gravityScale = 0;
		sawDrop.pointEnd.localPosition = line;
		sawDrop.layerMask = 1 << Layers.PLAYER;
		// The tree monster bites (hurts) in the first half of each attack.
		TrapTreeMonster monster = Trap<TrapTreeMonster> ("treeMonster", lv, 56, 0.75f, 1, 1.5f);
		monster.gameObject.AddComponent<tk2dSpriteAnimator> ();
		monster.prefixAnim = "monster";
		monster.timeAttack = 2;
		// Pit (x 61..67) with a platform in it that sinks while the hero stands on it.
		Platform<TrapPlatform> ("platformSink", lv, 64, -0.25f, 2);

		// The tree guns, woken by the camera over their group.
		GameObject group = Make.Area ("trees", lv, 30, 4, 34, 8, Make.D ("Nx0MXiYWGRAe"));
		group.AddComponent<TrapGroup> ();
		foreach (AttackType type in Enum.GetValues (typeof(AttackType)))
			TreeGun (group.transform, -12 + 6 * (int)type, 2.5f, type);

		// A beam, then a trap in the way that only a kame brings down.
		Item<Beam> ("beam", lv, 69, 1);
		Sharp (Make.Obj ("toEnemy", lv, 74, 1.5f), 1, 3).AddComponent<TrapToEnemy> ().farFall = 8;
		// Shooters at x 84, 88 and 92.
		foreach (EnemyShootType shot in new[] { EnemyShootType.ShootCannon, EnemyShootType.ShootFollow, EnemyShootType.Stone })
			Enemy ("shooter" + shot, lv, 80 + 4 * (int)shot, EnemyAIType.Slient_Detected, 40).shootType = shot;
		// The stone thrower's own tracker is off: a detector ahead of it tells its EnemyAI.
		EnemyAI stone = lv.Find ("shooterStone").GetComponent<EnemyAI> ();
		stone.GetComponent<TargetTracker> ().enabled = false;
		GameObject detector = Make.Obj ("detector", stone.transform, -3, 0);
		detector.AddComponent<TargetTracker> ().range = 3;
		detector.AddComponent<EnemyAttackAI> ().enemyAI = stone;
		return lv.gameObject;
	}

	// ---- boss arenas ----

	// A closed arena (x -12..12, ceiling at 12): the hero starts at x 4, the boss of that world at x 7 (its first stand).
	static GameObject Arena (int world)
	{
		Transform a = Make.Obj ("Boss" + world).transform;
		LevelManager lm = a.gameObject.AddComponent<LevelManager> ();
		lm.time = 180;
		lm.levelBoss = true;
		Make.Obj ("BeginPoint", a, 4, 0).AddComponent<BeginPoint> ();
		Floor (a, -12, 12);
		Wall (a, -12.5f, 12);
		Wall (a, 12.5f, 12);
		Make.Solid ("ceiling", a, 0, 12.5f, 26, 1, Layers.GROUND);
		Make.Area ("bottom", a, 0, -8, 40, 1, Tags.AREA_DEATH).AddComponent<AreaDeath> ();
		if (world == 1) {
			BossTenshinhan b = Boss<BossTenshinhan> (a, 7);
			b.pointStand1 = Point ("stand1", a, 7, 0.3f);
			b.pointStand2 = Point ("stand2", a, -3, 0.3f);
			b.pointFly = Point ("fly", a, 2, 4);
			b.pointBullet1 = Point ("bullet1", a, -6, 5);
			b.pointBullet2 = Point ("bullet2", a, 6, 5);
			Setup (b, 1);
		} else if (world == 2) {
			BossPicollo b = Boss<BossPicollo> (a, 7);
			b.tag = Tags.ENEMY;
			b.GetComponent<PlatformerMotor2D> ().groundSpeed = 3;
			b.gameObject.AddComponent<TargetTracker> ().range = 4;
			Setup (b, 2);
		} else if (world == 3 || world == 5) {
			EnemyBase b = world == 3 ? (EnemyBase)Boss<BossVegeta> (a, 7) : Boss<Boss5> (a, 7);
			Transform[] stands = { Point ("stand1", a, 7, 0.3f), Point ("stand2", a, 0, 0.3f), Point ("stand3", a, -5, 0.3f),
				Point ("fly1", a, -5, 4), Point ("fly2", a, 0, 5), Point ("fly3", a, 5, 4), Point ("bullet_point", a, 0, 6) };
			string[] names = { "stand1", "stand2", "stand3", "fly1", "fly2", "fly3", "bullet_point" };
			for (int i = 0; i < names.Length; i++)
				Set (b, names[i], stands[i]);
			if (world == 5) {
				Boss5 b5 = (Boss5)b;
				b5.standSpawn = Point ("standSpawn", a, 0, 0);
				b5.enemies = new List<EnemyAI> { Make.Asset (Enemy ("minion", null, 0, EnemyAIType.Walk_Detected, 40).gameObject).GetComponent<EnemyAI> () };
			}
			Setup (b, world);
		} else {
			Boss4 b = Boss<Boss4> (a, 7);
			b.points = new List<Transform> { Point ("top1", a, -5, 4), Point ("top2", a, 0, 5), Point ("top3", a, 5, 4) };
			b.pointDowns = new List<Transform> { Point ("down1", a, -4, 0.3f), Point ("down2", a, 4, 0.3f) };
			b.pointGrass = new List<Transform> { Point ("grass1", a, -11, 0.3f), Point ("grass2", a, 11, 0.3f) };
			b.pointBeam = new List<Transform> { Point ("beam1", a, -8, 0.3f), Point ("beam2", a, 8, 0.3f) };
			Setup (b, 4);
		}
		return a.gameObject;
	}

	// The boss body (feet pivot, trigger box on the enemy layer); bosses with their own melee check carry the game's
	// harmful-contact tag, so touching them hurts and the camera trigger leaves them alone.
	static T Boss<T> (Transform a, float x) where T : EnemyBase
	{
		GameObject go = Make.Obj ("Boss", a, x, 0.3f);
		go.tag = Make.D ("Nx0MXigKMRcBAQU=");
		go.layer = Layers.ENEMY;
		Make.Box (go, 1, 1.6f, true, true);
		go.AddComponent<SkeletonAnimation> ();
		go.AddComponent<MeshRenderer> ();
		go.AddComponent<PlatformerMotor2D> ();
		go.AddComponent<EnemyController2D> ();
		go.AddComponent<Player> ();
		return go.AddComponent<T> ();
	}

	// The common numbers and animation names, then the boss's own children (gun tip, fire effect) filled.
	static void Setup (EnemyBase b, int world)
	{
		b.HP = 80;
		b.bulletSpeed = world == 4 ? 10 : 5;
		foreach (string f in new[] { "fire", "walk", "jump", "idle", "death", "hit", "defiant" })
			Set (b, f + "Animation", f);
		Set (b, "numberStar", world);
		Set (b, "numberShoot", 3);
		Set (b, "fireRate", 0.5f);
		Set (b, "timeSpawnBeam", 4);
		Make.Fill (b);
		Transform gunTip = b.transform.Find ("gunTip");
		if (gunTip != null)
			gunTip.localPosition = new Vector3 (-0.51f, 0.8f, 0);
		Transform fire = b.transform.Find ("FireBoss");
		if (fire != null)
			fire.gameObject.SetActive (false);
	}

	// Sets the named public field when the boss has it.
	static void Set (object o, string field, object value)
	{
		FieldInfo f = o.GetType ().GetField (field);
		if (f != null)
			f.SetValue (o, Convert.ChangeType (value, f.FieldType));
	}
}
