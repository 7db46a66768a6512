// The host's main game scene: the layer names, the pool's prefabs, and the scene (HUD, controls, popups, camera, pool).
using System.Collections.Generic;
using PathologicalGames;
using Rooster;
using UnityEngine;

public static class Layers
{
	public const int GROUND = 8, PLAYER = 9, ENEMY = 10, TRAP = 11, KAME = 12;

	// Walls are on the game's kame layer: kame shots stop on them.
	public static void Register ()
	{
		Engine.SetLayer (GROUND, "Ground");
		Engine.SetLayer (PLAYER, "Player");
		Engine.SetLayer (ENEMY, "Enemy");
		Engine.SetLayer (TRAP, "Trap");
		Engine.SetLayer (KAME, Make.D ("MBsMWggHViAAAhwACkAOCQ8H"));
	}
}

public static class GameScenes
{
	public static readonly string GAME = Make.D ("Lg4EQCYFGwA9FxAcAA==");

	// The pool's prefabs (assets, kept across scene loads), added to each new pool.
	static List<GameObject> prefabs = new List<GameObject> ();
	public static Transform EnemyBullet, TreeBullet;

	public static void Register ()
	{
		prefabs.Clear ();
		Engine.Build (() => {
			Prefabs ();
			Levels.Register ();
		});
		Engine.RegisterScene (GAME, Game);
		Host.SceneByManager["GameManager"] = GAME;
	}

	// A pool prefab: a trigger box, a kinematic body and component T.
	static T Prefab<T> (string name, float w, float h, string tag, int layer = 0) where T : Component
	{
		GameObject go = Make.Obj (name);
		go.tag = tag;
		go.layer = layer;
		Make.Box (go, w, h, true);
		Rigidbody2D rb = go.AddComponent<Rigidbody2D> ();
		rb.isKinematic = true;
		rb.gravityScale = 0;
		T c = Make.Fill (go.AddComponent<T> ());
		prefabs.Add (Make.Asset (go));
		return c;
	}

	static void Prefabs ()
	{
		prefabs.Add (Make.Asset (Goku ()));
		for (int i = 1; i <= 2; i++) {
			BulletKame kame = Prefab<BulletKame> (Make.D ("OC0YQg0BAjg+GBQLAFw=") + i, 0.6f, 0.3f, Tags.BULLET_PLAYER, Layers.PLAYER);
			Make.Obj ("target", kame.transform).AddComponent<Targetable> ();
		}
		EnemyBullet = Prefab<BulletEnemy> ("BulletEnemy", 0.3f, 0.3f, Tags.BULLET_ENEMY).transform;
		TreeBullet = Prefab<BulletTreeGun> ("BulletTreeGun", 0.3f, 0.3f, Tags.BULLET_ENEMY).transform;
		foreach (string s in new[] { "OC0YQg0BAjgsGwYBVw==", "OC0YQg0BAjgsGwYBUQ==", "OC0YQg0BAjgsGwYBVg==", "OC0YQg0BAjgsGwYBUA==",
			"OC0YQg0BAjgsGwYBUw==", "OC0YQg0BAicBBwYvM0sECRUS" })
			Prefab<BulletBoss> (Make.D (s), 0.5f, 0.5f, Tags.BULLET_ENEMY);
		// Effects: the hit effect (also every name of Constants.ExplosionArrs) and the pick-up effect.
		List<string> effects = new List<string> (Constants.ExplosionArrs);
		foreach (string s in new[] { Make.D ("OCoLSAQHAjgoHQcXVw=="), Make.D ("OCoLSAQHAjg9ABQA") })
			if (!effects.Contains (s))
				effects.Add (s);
		foreach (string s in effects) {
			GameObject fx = Make.Obj (s);
			fx.AddComponent<tk2dSpriteAnimator> ();
			fx.AddComponent<Explosion> ().timeDestroy = 0.5f;
			prefabs.Add (Make.Asset (fx));
		}
		// Drop items (they fall when dropped) and the beam the bosses put in their arena.
		Prefab<Coin> (Make.D ("OCwCRw8XNAoWKQ=="), 0.5f, 0.5f, Tags.UNTAGGED).isTrigger = false;
		Prefab<Beam> (Make.D ("OC0ITwwmGR0z"), 0.5f, 0.5f, Tags.UNTAGGED).isTrigger = false;
		Prefab<Beam> (Make.D ("OC0ITww5"), 0.5f, 0.5f, Tags.UNTAGGED);
		Life life = Prefab<Life> (Make.D ("OCMESAQmGR0z"), 0.5f, 0.5f, Tags.UNTAGGED);
		life.isTrigger = false;
		life.layerCheck = 1 << Layers.GROUND | 1 << Layers.KAME;
		// Box debris and the stones of TrapStoneCircle fall under gravity.
		GameObject debris = Make.Obj (Make.D ("OC0fSwAPNAoWKQ=="));
		debris.AddComponent<tk2dSprite> ();
		debris.AddComponent<Rigidbody2D> ();
		prefabs.Add (Make.Asset (debris));
		GameObject stone = Make.Area (Make.D ("ODsfTxEXKzYaGxsXJkcRDw0W"), null, 0, 0, 0.5f, 0.5f, Tags.TRAP);
		stone.layer = Layers.TRAP;
		stone.AddComponent<Rigidbody2D> ();
		prefabs.Add (Make.Asset (stone));
	}

	// The hero: feet pivot, trigger box (pick-ups and hits come as triggers), motor, controller, melee box, targetable.
	static GameObject Goku ()
	{
		GameObject go = Make.Obj (Make.D ("MAADSQ4PAzUCFQwXFw=="));
		go.tag = Tags.PLAYER;
		go.layer = Layers.PLAYER;
		go.AddComponent<SkeletonAnimation> ();
		go.AddComponent<MeshRenderer> ();
		Make.Box (go, 0.6f, 1.2f, true, true);
		PlatformerMotor2D motor = go.AddComponent<PlatformerMotor2D> ();
		motor.groundSpeed = 6;
		motor.jumpHeight = 2;
		SongokuController2D control = go.AddComponent<SongokuController2D> ();
		control.dust = Make.Obj ("dust", go.transform).AddComponent<tk2dSpriteAnimator> ();
		control.dust.gameObject.SetActive (false);
		Songoku goku = go.AddComponent<Songoku> ();
		goku.songokuController2D = control;
		goku.gunTip = Make.Obj ("gunTip", go.transform, 0.5f, 0.7f).transform;
		goku.target = Make.Obj ("target", go.transform, 0, 0.6f).AddComponent<Targetable> ();
		goku.boxFighting = Make.Area ("boxFighting", go.transform, 0.5f, 0.6f, 1, 1, Tags.BOX_FIGHTING);
		goku.boxFighting.AddComponent<SongokuBoundingBox> ();
		goku.boxFighting.SetActive (false);
		goku.layerCollideHurts = 1 << Layers.TRAP;
		goku.layerCollidePlatformMove = 1 << Layers.GROUND;
		// CurrentAnimation puts the hero's form into the marker.
		string lv = "_" + Make.D ("Dxlc");
		goku.shootAnimation = "shoot" + lv;
		goku.fightAnimation = new[] { "fight1" + lv, "fight2" + lv };
		goku.walkAnimation = "walk" + lv;
		goku.jumpAnimation = "jump" + lv;
		goku.idleAnimation = "idle" + lv;
		goku.deathAnimation = "death";
		goku.saiyanAnimation = "saiyan";
		goku.hitAnimation = "hit" + lv;
		goku.eatBloodAnimation = "eat" + lv;
		return go;
	}

	// The main game scene; GameManager, made last, loads the level prefab in its Awake.
	static void Game ()
	{
		Make.Sound ();
		Make.Add<GameContext> ("GameContext");
		MenuScenes.Gps ();
		SpawnPool pool = SpawnPool.Create (PoolUtils.POOL_KEY);
		foreach (GameObject p in prefabs)
			pool.AddPrefab (p.transform);

		SmoothFollow cam = Make.Add<SmoothFollow> ("Camera");
		cam.transform.position = new Vector3 (0, 1, -10);
		cam.offset = new Vector3 (0, 1, 0);
		// Wakes what it overlaps; tagged so bullets do not take it for level geometry.
		Make.Area ("CameraActive", cam.transform, 0, 0, 16, 10, "CameraView").AddComponent<CameraActive> ();
		Make.Obj (Make.D ("Mw4DSw0wHwgLBg=="), cam.transform);
		Controls (Make.Obj (Make.D ("ODokcw=="), cam.transform).transform);
		PanelHelp help = Make.Add<PanelHelp> ("PanelHelp", cam.transform);
		help.transform.localPosition = new Vector3 (0, -10, 10);
		Popups ();
		Make.Add<GameManager> ("GameManager");
	}

	// ControllerManager and its HUD under the camera's HUD object.
	static void Controls (Transform hud)
	{
		ControllerManager cm = Make.Obj ("ControllerManager", hud).AddComponent<ControllerManager> ();
		Transform t = cm.transform;
		cm.panelCoin = Make.Obj ("panelCoin", t, -6, 4).transform;
		cm.txtCoin = Make.Obj ("txtCoin", cm.panelCoin).AddComponent<tk2dTextMesh> ();
		cm.bean = Make.Obj ("bean", t, 5, 4).AddComponent<tk2dTextMesh> ();
		cm.txtTimer = Make.Obj ("txtTimer", t, 0, 4).AddComponent<tk2dTextMesh> ();
		cm.tutorial = Make.Obj ("tutorial", t);
		cm.buttonSkip = Make.Obj ("buttonSkip", cm.tutorial.transform, 6, 3).AddComponent<tk2dButton> ();
		cm.lifeList = new List<LifeAndPowerIcon> ();
		for (int i = 0; i < 6; i++)
			cm.lifeList.Add (Make.Add<LifeAndPowerIcon> ("life" + (i + 1), t, -7 + i * 0.6f, 3.2f));
		GameObject[][] bgs = new GameObject[5][];
		for (int w = 0; w < 5; w++) {
			bgs[w] = new[] { Make.Obj ("bg" + (w + 1), t) };
			bgs[w][0].SetActive (false);
		}
		cm.bg1s = bgs[0];
		cm.bg2s = bgs[1];
		cm.bg3s = bgs[2];
		cm.bg4s = bgs[3];
		cm.bg5s = bgs[4];
		string[] names = { "buttonLeft", "buttonRight", "buttonRight1", "buttonJump", "buttonFighting", "buttonFire" };
		tk2dButton[] buttons = new tk2dButton[names.Length];
		for (int i = 0; i < names.Length; i++) {
			buttons[i] = Make.Obj (names[i], t, -6 + i * 2.4f, -3.5f).AddComponent<tk2dButton> ();
			buttons[i].gameObject.AddComponent<tk2dSprite> ();
		}
		cm.buttonLeft = buttons[0];
		cm.buttonRight = buttons[1];
		cm.buttonRight1 = buttons[2];
		cm.buttonJump = buttons[3];
		cm.buttonFighting = buttons[4];
		cm.buttonFire = buttons[5];
		cm.buttonSkip.gameObject.AddComponent<tk2dSprite> ();
		cm.etcLeft = Make.Obj ("etcLeft", t, -6, -3.5f).AddComponent<ETCButton> ();
		cm.etcRight = Make.Obj ("etcRight", t, -3.6f, -3.5f).AddComponent<ETCButton> ();
		Make.Fill (cm);
		// The scene file's wiring of the move buttons.
		cm.buttonLeft.ButtonDownEvent += cm.OnClickMoveLeftDown;
		cm.buttonLeft.ButtonUpEvent += cm.OnClickMoveLeftUp;
		cm.buttonRight.ButtonDownEvent += cm.OnClickMoveRightDown;
		cm.buttonRight.ButtonUpEvent += cm.OnClickMoveRightUp;
	}

	// UIMainManager with its root, block, pause button and popups, and the shared confirm popup.
	static void Popups ()
	{
		UIMainManager ui = Make.Obj ("UIMainManager").AddComponent<UIMainManager> ();
		ui.uiRoot = Make.Obj ("uiRoot", ui.transform);
		Transform root = ui.uiRoot.transform;
		ui.popupVictory = Make.Add<PopupVictory> ("popupVictory", root).gameObject;
		ui.popupDefeat = Make.Add<PopupDefeat> ("popupDefeat", root).gameObject;
		PopupFinishBoss boss = Make.Obj ("popupFinishBoss", root).AddComponent<PopupFinishBoss> ();
		ui.popupFinishBoss = boss.gameObject;
		boss.stars = new List<GameObject> ();
		for (int i = 0; i < 5; i++) {
			GameObject star = Make.Obj ("star" + (i + 1), boss.transform, -200 + i * 100, 100);
			star.AddComponent<UIWidget> ();
			TweenAlpha alpha = star.AddComponent<TweenAlpha> ();
			alpha.from = 0;
			TweenScale scale = star.AddComponent<TweenScale> ();
			scale.from = Vector3.one * 2;
			if (i == 4)
				scale.onFinished += boss.ShowMainFull;
			star.SetActive (false);
			boss.stars.Add (star);
		}
		boss.buttonTouch = Make.Obj ("buttonTouch", boss.transform, 0, -500).transform;
		Make.Fill (boss);
		boss.mainFull.SetActive (false);
		boss.lightS.SetActive (false);
		Make.Add<PopupSettings> ("PopupSettings", root);
		Make.Fill (ui);
		// The pause popup hides too, once the singleton that UIMainManager calls has found it active.
		foreach (GameObject go in new[] { ui.popupVictory, ui.popupDefeat, ui.popupFinishBoss, SingletonGame<PopupSettings>.Instance.gameObject, ui.blockUI, ui.uiRoot })
			go.SetActive (false);

		MenuScenes.Popup ();
	}
}
