using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, in build order, with the names, tags and wiring that the
/// scripts look up. The world is seen from the player's camera; the HUD stands in front of its own
/// camera, far above the world. Targets stand 10 units from the player, 15 degrees apart, so that
/// one unit of look (sensitivity 15) turns from one to the next; a body is 15 degrees below its head.
/// </summary>
public static class Scenes {

	static GameObject timer, ragdoll, player, playButtons, healthBar, blood, pausedLayer, gameOverLayer, completeLayer;
	static Camera hudCamera, playerCamera;
	static TextMesh kills;
	static GunFireScriptSniper gun;
	static ZoomButtonScript zoom;

	public static void Register() {
		Engine.Register("MainMenuScene", MainMenu);
		Engine.Register("LevelSelectionNew", delegate { });
		Engine.Register("SelectLevel", delegate { });
		Engine.Register("Level1", Level1);
		Engine.Register("Level5", Level5);
		Engine.Register("iTweenSamples", Samples);
	}

	/// <summary>An object with name, tag (null for untagged), parent, world position and components.</summary>
	static GameObject Make(string name, string tag, GameObject parent, Vector3 position, params Type[] components) {
		GameObject go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = position;
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }
	static Vector3 Hud(float x, float y, float z) { return V(x, 1000 + y, z); }
	static Vector3 Area(int level) { return V(1000 * (level - 1), 0, 0); }
	static Vector3 Aim(Vector3 origin, float yaw, float pitch) { return origin + Quaternion.Euler(-pitch, yaw, 0) * Vector3.forward * 10; }

	static void MainMenu() {
		Make("Main Camera", "MainCamera", null, V(0, 0, -10), typeof(Camera));
		MainMenuScript menu = Make("MainMenu", null, null, Vector3.zero, typeof(MainMenuScript), typeof(AudioSource)).GetComponent<MainMenuScript>();
		menu.PlayButton = Make("PlayButton", "PlayButton", menu.gameObject, V(0, 2, 0), typeof(Collider));
		menu.SoundOnButton = Make("SoundOnButton", "SoundButton", menu.gameObject, V(-3, 0, 0), typeof(Collider));
		menu.SoundOffButton = Make("SoundOffButton", "SoundButton", menu.gameObject, V(-3, 0, 0), typeof(Collider));
		menu.MusicOnButton = Make("MusicOnButton", "MusicButton", menu.gameObject, V(3, 0, 0), typeof(Collider));
		menu.MusicOffButton = Make("MusicOffButton", "MusicButton", menu.gameObject, V(3, 0, 0), typeof(Collider));
		menu.RateButton = Make("RateButton", "RateButton", menu.gameObject, V(-3, -2, 0), typeof(Collider));
		Make("MoreApps", "MoreApps", menu.gameObject, V(3, -2, 0), typeof(Collider));
		menu.ExitBackGround = Make("ExitBackGround", null, menu.gameObject, V(0, 0, -5));
		Make("yes", "yes", menu.ExitBackGround, V(-1, 0, -5), typeof(Collider));
		Make("no", "no", menu.ExitBackGround, V(1, 0, -5), typeof(Collider));
		menu.loadingIMg = Make("loadingIMg", null, menu.gameObject, V(0, 0, -6));
		menu.imageFill = Make("imageFill", null, menu.loadingIMg, V(0, 0, -6), typeof(Image));
		menu.SoundOffButton.SetActive(false);
		menu.MusicOffButton.SetActive(false);
		menu.ExitBackGround.SetActive(false);
		menu.loadingIMg.SetActive(false);
	}

	/// <summary>Levels 1 to 10: each level's group, player position and targets in an area of its own.</summary>
	static void Level1() {
		GameObject controller = Make("GameController", null, null, Vector3.zero, typeof(GameControllerlevel1));
		Common(controller);
		GameControllerlevel1 c = controller.GetComponent<GameControllerlevel1>();
		c.GameOverLayer = gameOverLayer;
		c.GamePausedLayer = pausedLayer;
		c.LevelCompleteLayer = completeLayer;
		c.onScreenBlood = blood;
		c.HudCamera = hudCamera;
		c.Player = player;
		c.prefab_timer = timer;
		c.EnemiesKillsText = kills;
		c.PlayerCamera = playerCamera;
		c.ZooButton = zoom;
		c.HealthBar = healthBar;
		completeLayer.SetActive(false);

		GameObject positions = Make("PlayerPositions", null, null, Vector3.zero);
		int[] enemies = { 2, 4, 0, 0, 1, 0, 7, 0, 0, 4 };
		c.Levels = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			Make("Position" + (i + 1), null, positions, Area(i + 1));
			c.Levels[i] = Make("LevelGroup" + (i + 1), null, null, Area(i + 1));
			for (int j = 0; j < enemies[i]; j++) Fighter("Enemy" + (i + 1) + "_" + (j + 1), "EnemySoldier", c.Levels[i], Area(i + 1), 15 * j, 0);
		}
		// Level 6: a miss makes this enemy shoot the salesman.
		Fighter("EnemySoldier", "EnemySoldier", c.Levels[5], Area(6), 0, 0);
		gun.SalesMan = Make("SalesMan", null, c.Levels[5], Aim(Area(6), 30, 0), typeof(RagdollInstantiate));
		gun.SalesMan.GetComponent<RagdollInstantiate>().Ragdoll = ragdoll;
		foreach (GameObject level in c.Levels) level.SetActive(false);

		// Levels 3, 4, 8 and 9 have no group that Intialize shows, so their targets and props stand
		// in the scene. The civilian targets are not tagged EnemySoldier: firing does not alarm them.
		Fighter("Civilian_MaleTarget", null, null, Area(3), 0, 0);
		Fighter("Level4Target", null, null, Area(4), 0, 0);
		c.EnemyLevel8 = Fighter("EnemySoldier", "EnemySoldier", null, Area(8), 0, 0);
		c.EnemyLevel8.SetActive(false);
		for (int j = 0; j < 4; j++) Fighter("Level9Target" + (j + 1), null, null, Area(9), 15 * j, 0);
		Make("Car3Level9", null, null, Area(9) + V(-5, 0, 5));
		Make("Car5Level4", null, null, Area(4) + V(-5, 0, 5));

		GameObject target = Make("TestTarget", "targetBody", null, Aim(Area(1), -30, -15), typeof(Collider), typeof(RagdollInstantiate));
		target.GetComponent<RagdollInstantiate>().Ragdoll = ragdoll;
		Make("TestTargetHead", "targetHead", target, Aim(Area(1), -30, 0), typeof(Collider));
		Make("Wall", null, null, V(4500, 0, 30), typeof(Collider)).GetComponent<Collider>().size = V(10000, 100, 1);
	}

	/// <summary>The level-5 scene: 25 tower soldiers round the player, 13 at eye level and 12 above, and a civil fighter below.</summary>
	static void Level5() {
		GameObject controller = Make("GameController", null, null, Vector3.zero, typeof(GameControllerLevel5));
		Common(controller);
		GameControllerLevel5 c = controller.GetComponent<GameControllerLevel5>();
		c.GameOverLayer = gameOverLayer;
		c.GamePausedLayer = pausedLayer;
		c.onScreenBlood = blood;
		c.HudCamera = hudCamera;
		c.Player = player;
		c.prefab_timer = timer;
		c.EnemiesKillsText = kills;
		// Above the screen: the controller slides it down on completion.
		completeLayer.transform.position += V(0, 6, 0);

		for (int i = 0; i < 25; i++) Tower(i + 1, 15 * (i < 13 ? i : i - 13) - 90, i < 13 ? 0 : 30);
		Fighter("EnemySoldier", "EnemySoldier", null, Vector3.zero, 0, -30);
	}

	static void Samples() {
		Make("Main Camera", "MainCamera", null, V(0, 0, -10), typeof(Camera));
		Make("MoveSample", null, null, V(-2, 0, 0), typeof(MoveSample));
		Make("RotateSample", null, null, V(2, 0, 0), typeof(RotateSample));
		Make("SampleInfo", null, null, Vector3.zero, typeof(SampleInfo));
	}

	/// <summary>What both level scenes hold: prefabs, player and gun, sounds, HUD and overlays.</summary>
	static void Common(GameObject controller) {
		timer = Engine.Prefab(Make("Timer", null, null, Vector3.zero, typeof(Timer)));
		ragdoll = Engine.Prefab(Make("Ragdoll", null, null, Vector3.zero));
		hudCamera = Make("HudCamera", null, null, Hud(0, 0, -10), typeof(Camera)).GetComponent<Camera>();
		player = Make("Player", null, null, Vector3.zero, typeof(MouseLooking));
		playerCamera = Make("PlayerCamera", "MainCamera", player, Vector3.zero, typeof(Camera)).GetComponent<Camera>();

		GameObject sniper = Make("SniperGun", null, playerCamera.gameObject, V(0.3f, -0.3f, 0.5f), typeof(GunFireScriptSniper), typeof(Animation), typeof(MeshRenderer));
		gun = sniper.GetComponent<GunFireScriptSniper>();
		gun.Anim = new GunFireScriptSniper.SniperGunAnimations();
		gun.Anim.Bolt = new AnimationClip { name = "Bolt" };
		gun.Anim.Idle = new AnimationClip { name = "Idle" };
		gun.Anim.Shoot = new AnimationClip { name = "Shoot" };
		gun.prefab_timer = timer;
		gun.BloodSplatter = Engine.Prefab(Make("BloodSplatter", null, null, Vector3.zero));
		gun.HolesPrefab = Engine.Prefab(Make("BulletHole", null, null, Vector3.zero));
		gun.HolesPrefab1 = Engine.Prefab(Make("BulletHoleSmoke", null, null, Vector3.zero));
		gun.Bullet_prefab = Engine.Prefab(Make("Bullet", null, null, Vector3.zero));
		gun.Spawner = Make("Spawner", null, sniper, V(0.3f, -0.3f, 1));
		gun.PlayerCamera = playerCamera;

		SoundManagerScript sound = Make("SoundManager", null, null, Vector3.zero, typeof(SoundManagerScript), typeof(AudioSource)).GetComponent<SoundManagerScript>();
		sound.SniperGunSound = new AudioClip { name = "SniperGun" };
		sound.ReloadSound = new AudioClip { name = "Reload" };

		Make("PauseButton", "PauseButton", null, Hud(8, 5, 0), typeof(Collider), typeof(PauseScript)).GetComponent<PauseScript>().HudCamera = hudCamera;
		playButtons = gun.playButtons = Make("PlayButtons", null, null, Hud(0, 0, 0));
		Make("FireButton", null, playButtons, Hud(7, -3, 0));
		zoom = Make("ZoomButton", "ZoomButton", playButtons, Hud(-7, -3, 0), typeof(Collider), typeof(ZoomButtonScript)).GetComponent<ZoomButtonScript>();
		zoom.HudCamera = hudCamera;
		zoom.PlayerCamera = playerCamera;
		zoom.GunRender = sniper.GetComponent<MeshRenderer>();
		zoom.CrossHairSmall = Make("CrossHairSmall", null, null, Hud(0, 0, 1));
		zoom.CrossHairLarge = Make("CrossHairLarge", null, null, Hud(0, 0, 1));
		zoom.CrossHairLarge.SetActive(false);
		gun.ZoomView = Make("ZoomView", null, null, Hud(0, 0, 2));
		healthBar = gun.HealthBar = Make("HealthBar", null, null, Hud(-6, 5, 0), typeof(HealthBarManager), typeof(MeshRenderer));
		healthBar.GetComponent<HealthBarManager>().HealthBar = healthBar;
		blood = Make("onScreenBlood", null, null, Hud(0, 0, 1), typeof(MeshRenderer));
		kills = Make("KillsText", null, null, Hud(0, 5, 0), typeof(TextMesh)).GetComponent<TextMesh>();

		PauseOrGameOverLayerScript overlay = Make("PauseOrGameOverLayer", null, null, Hud(0, 0, 0), typeof(PauseOrGameOverLayerScript)).GetComponent<PauseOrGameOverLayerScript>();
		overlay.GameController = controller;
		overlay.HUDCamera = hudCamera;
		pausedLayer = Layer("GamePausedLayer", -3, -5, "", "ResumeButton", "RetryButton", "HomeButton");
		gameOverLayer = Layer("GameOverLayer", 0, -4, "GameOver", "RetryButton", "HomeButton");
		completeLayer = Layer("LevelCompleteLayer", 3, -3, "LevelComplete", "NextButton", "HomeButton");
		completeLayer.AddComponent<LevelCompleteLayerScript>().HUDCamera = hudCamera;
		pausedLayer.SetActive(false);
		gameOverLayer.SetActive(false);
	}

	/// <summary>
	/// An overlay with its buttons one above the other, each tagged as named and named with the prefix.
	/// The overlays stand side by side, so that a button hidden by a tap uncovers no other.
	/// </summary>
	static GameObject Layer(string name, float x, float z, string prefix, params string[] buttons) {
		GameObject layer = Make(name, null, null, Hud(x, 0, z));
		for (int i = 0; i < buttons.Length; i++) Make(prefix + buttons[i], buttons[i], layer, Hud(x, 1.5f - 1.5f * i, z), typeof(Collider));
		return layer;
	}

	/// <summary>A civil fighter: the root carries the scripts, its children the head and body colliders.</summary>
	static GameObject Fighter(string name, string tag, GameObject parent, Vector3 origin, float yaw, float pitch) {
		GameObject enemy = Make(name, tag, parent, Aim(origin, yaw, pitch), typeof(CivilFighterEnemyScript), typeof(EnemySoldierScript), typeof(Animation), typeof(hoMove));
		enemy.GetComponent<CivilFighterEnemyScript>().prefab_timer = timer;
		Make(name + "Head", "EnemySoldierHead", enemy, Aim(origin, yaw, pitch), typeof(Collider));
		Make(name + "Body", "EnemySoldierBody", enemy, Aim(origin, yaw, pitch - 15), typeof(Collider));
		return enemy;
	}

	/// <summary>A tower soldier: its own collider is the body, a child the head, and three inactive kill cameras.</summary>
	static void Tower(int n, float yaw, float pitch) {
		GameObject soldier = Make("Tower" + n, "EnemySoldierTowers", null, Aim(Vector3.zero, yaw, pitch - 15), typeof(Collider), typeof(EnemySoldierTowers), typeof(Animation));
		Make("Tower" + n + "Head", "EnemySoldierTowersHead", soldier, Aim(Vector3.zero, yaw, pitch), typeof(Collider));
		EnemySoldierTowers t = soldier.GetComponent<EnemySoldierTowers>();
		t.CivilFighterCamera = KillCamera(soldier, 0);
		t.CivilFighterCamera1 = KillCamera(soldier, 1);
		t.CivilFighterCamera2 = KillCamera(soldier, 2);
	}

	static Camera KillCamera(GameObject soldier, int n) {
		GameObject camera = Make(soldier.name + "Camera" + n, null, soldier, soldier.transform.position + V(n - 1, 1, -3), typeof(Camera));
		camera.SetActive(false);
		return camera.GetComponent<Camera>();
	}
}
