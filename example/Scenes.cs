/*
 * Register maps each build index to a builder; Host runs that builder when the scene loads, after
 * the old scene is cleared, and holds back Awake and OnEnable until the builder has finished. The
 * helpers create GameObjects, which join the host's scene as they are constructed, and can give
 * them a parent, a local position, a component or a box collider. Each builder then fills the
 * public fields of its scene's scripts with these objects, so the wiring is in place before the
 * first Awake, OnEnable and Start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code from its real classes, in build order: 0 the main menu, 1 the name
/// entry, 2 the vehicle selection, 3 the level selection, 4 to 13 the ten levels. An object that the code
/// looks up keeps that name; any other is named after the field that first holds it, and the object that
/// carries a scene's script after that script's class.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.AddScene(0, "MainMenu", MainMenu);
		// Scene 1 is built inline: the registerScript gets the InputField on the object named
		// "myname", which is the object a "type myname ..." command fills.
		Host.AddScene(1, "Register", () => With<registerScript>("registerScript").myname = With<InputField>("myname"));
		Host.AddScene(2, "Vehicle Selection", VehicleSelection);
		Host.AddScene(3, "LevelSelection", LevelSelection);
		// Levels 1 to 10 take build indices 4 to 13, and each is built by Level; index 13, for
		// example, is named "Level10".
		for (int level = 1; level <= 10; level++) Host.AddScene(level + 3, "Level" + level, Level);
	}

	static GameObject Obj(string name, bool active = true, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		// SetActive and SetParent call Host.Sync, which sends nothing while a builder runs; the
		// parent is set without keeping the world position, so At's coordinates become offsets
		// from the parent.
		go.SetActive(active);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	static GameObject At(string name, float x, float y, float z, GameObject parent = null)
	{
		GameObject go = Obj(name, true, parent);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T With<T>(string name, bool active = true, GameObject parent = null) where T : Component, new()
	{
		return Obj(name, active, parent).AddComponent<T>();
	}

	// Array items: only the first is shown, and only when firstShown is set.
	static GameObject[] Objs(string name, int count, bool firstShown)
	{
		// Items are named with their index, "List0" to "List3"; with firstShown false, every item
		// starts inactive.
		return Enumerable.Range(0, count).Select(i => Obj(name + i, firstShown && i == 0)).ToArray();
	}

	static GameObject Tappable(string name, float x, float y, GameObject parent = null)
	{
		// A top-level tappable sits at z = 10, in front of a camera at the origin that looks along
		// +z, while a child keeps z 0 relative to its dialog; its unit box collider gives a
		// Physics.Raycast from the camera something to hit.
		GameObject go = At(name, x, y, parent == null ? 10 : 0, parent);
		go.AddComponent<Collider>();
		return go;
	}

	/// <summary>
	/// Host sends OnTriggerStay to both objects on each frame their boxes overlap, touching edges
	/// included.
	/// </summary>
	static Collider Trigger(GameObject go, float size)
	{
		Collider c = go.AddComponent<Collider>();
		c.isTrigger = true;
		c.size = new Vector3(size, size, size);
		return c;
	}

	static T Enemy<T>(string name, float x, float y, float z) where T : MonoBehaviour, new()
	{
		GameObject go = At(name, x, y, z);
		go.tag = "Enemy";
		go.AddComponent<Animation>();
		return go.AddComponent<T>();
	}

	static void MainMenu()
	{
		MainMenuScript menu = With<MainMenuScript>("MainMenuScript");
		menu.hideAll = new[] { Obj("hideAll0"), Obj("hideAll1") };
		// exitDia starts inactive, so Find cannot reach it until something activates it.
		menu.exitDia = Obj("exitDia", false);
	}

	static void VehicleSelection()
	{
		VehicleSelection v = With<VehicleSelection>("VehicleSelection");
		v.HudCamera = With<Camera>("HudCamera");
		// Only this camera is tagged MainCamera, so Camera.main, which tap uses, returns it; both
		// cameras sit at the origin.
		With<Camera>("MainCamera").gameObject.tag = "MainCamera";
		v.leftButton = Tappable("leftButton", -6, 0);
		v.rightButton = Tappable("rightButton", 6, 0);
		// At 1280×720 and 72 pixels per unit, backButton at (-6, 4, 10) lands on screen at (208,
		// 648).
		v.backButton = Tappable("backButton", -6, 4);
		v.selectButton = Tappable("selectButton", 0, -3);
		v.totalEarningTxt = At("totalEarningTxt", 0, 4, 10);
		v.totalEarningTxt.AddComponent<TextMesh>();
		v.lockedImage = At("lockedImage", 0, 0, 10);
		// Both dialogs start 8 units down, so their buttons map to screen y = -8·72 + 360 = -216,
		// and tap refuses them while the dialogs stay there.
		v.cashDialog = At("cashDialog", 0, -8, 5);
		v.cashDialogButton = Tappable("cashDialogButton", 0, 0, v.cashDialog);
		v.unlockDialog = At("unlockDialog", 0, -8, 5);
		v.unlockDialogYesButton = Tappable("unlockDialogYesButton", -2, 0, v.unlockDialog);
		v.unlockDialogNoButton = Tappable("unlockDialogNoButton", 2, 0, v.unlockDialog);
		v.List = Objs("List", 4, true);
		v.Vehicle2Price = 100;
		v.Vehicle3Price = 200;
		v.Vehicle4Price = 300;
	}

	static void LevelSelection()
	{
		Exc_LevelSelection l = With<Exc_LevelSelection>("Exc_LevelSelection");
		l.totalLevels = 10;
		l.loading = Obj("loading", false);
		l.newImage = new Sprite();
		// Ten level buttons are made; only levels0 is active, and none is interactable when the
		// scene starts.
		l.levels = Objs("levels", 10, true).Select(go => go.AddComponent<Button>()).ToArray();
		foreach (Button b in l.levels) b.interactable = false;
		l.loadingPrefab = Obj("loadingPrefab");
		l.loadingPrefab.AddComponent<Laoding>();
		// The prefab leaves the scene, so no Find sees it and it gets no messages; only a copy
		// made by Instantiate, named "loadingPrefab(Clone)", joins the scene.
		Host.Prefab(l.loadingPrefab);
		l.canvasObj = Obj("canvasObj");
		l.rightbtn = Obj("rightbtn");
		l.leftbtn = Obj("leftbtn");
	}

	static void Level()
	{
		GameObject player = At("Player", 0, 0, 0);
		player.AddComponent<Collider>();
		// Because it is tagged MainCamera, Camera.main in a level is the player's camera at the
		// origin.
		GameObject camera = Obj("PlayerCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		With<Terrain>("Terrain");
		// HudCanvas starts inactive, so its child texts and the PlayerHP slider are inactive in
		// the hierarchy too; Find and show miss them until HudCanvas is activated.
		GameObject hud = Obj("HudCanvas", false), panel = Obj("Obj_Panels0"), audio = Obj("audio_Obj"), smoke = Obj("smoke", false);
		GameObject[] menus = { Obj("PauseMenu", false), Obj("LevelComplete", false), Obj("GameOver", false) };

		GamStats stats = With<GamStats>("GamStats");
		stats.gameObject.AddComponent<AudioSource>();
		stats.HeliRobot = Obj("HeliRobot");
		stats.JumpHeliRobot = Obj("JumpHeliRobot", false);
		stats.smoke = smoke;
		stats.totalkill = With<Text>("totalkill", true, hud);
		stats.targettoKill = 5;
		stats.timeleft = 120;
		stats.timer = With<Text>("timer", true, hud);
		stats.RemainingTimeComp = With<Text>("RemainingTimeComp", true, menus[1]);
		stats.RemainingTimeOver = With<Text>("RemainingTimeOver", true, menus[2]);
		stats.Obj_Panels = new[] { panel };
		stats.Level_Asset = new[] { Obj("Level_Asset0", false) };
		stats.Menues = menus;
		stats.HudCanvas = hud;
		stats.msgbox = Obj("msgbox");
		stats.PlayerHP = With<Slider>("PlayerHP", true, hud);
		stats.PlayerHP.maxValue = 100;
		stats.PlayerHP.value = 100;
		stats.PlayerCamera = camera;
		stats.Die_Camera = Obj("Die_Camera", false);
		stats.HeliRobotSelection = Objs("HeliRobotSelection", 4, false);
		stats.playerSelection = Objs("playerSelection", 4, false);
		stats.playername = With<Text>("playername", true, hud);
		stats.lvlCompleteNameText = With<Text>("lvlCompleteNameText", true, menus[1]);
		stats.lvelFailednameText = With<Text>("lvelFailednameText", true, menus[2]);
		stats.audio_Obj = audio;
		stats.Die_SOund = new AudioClip("Die_SOund");

		ScoreManager score = With<ScoreManager>("ScoreManager");
		score.scoretext = With<Text>("scoretext", true, hud);
		score.scorepanelComp = With<Text>("scorepanelComp", true, menus[1]);
		score.scorepanelOver = With<Text>("scorepanelOver", true, menus[2]);
		score.highPointsComp = With<Text>("highPointsComp", true, menus[1]);
		score.highPointsOver = With<Text>("highPointsOver", true, menus[2]);

		ObjManager intro = With<ObjManager>("ObjManager");
		intro.cams = new[] { Obj("cams0"), Obj("cams1", false), Obj("cams2", false) };
		// These are the same two objects as stats.HeliRobot and stats.JumpHeliRobot, so a change
		// made through one script is seen through the other.
		intro.Robot = new[] { stats.HeliRobot, stats.JumpHeliRobot };
		intro.obj_Panel = panel;
		intro.PlayerAsset = new[] { Obj("PlayerAsset0", false) };
		intro.Canvasobj = hud;
		intro.Obj_Text = Obj("Obj_Text", false, panel);
		intro.Obj_Text.AddComponent<Text>();
		intro.Obj_Text.AddComponent<TextTyper>();
		intro.smoke = smoke;

		// The pick box at z 40 with size 2 spans z 39 to 41, and the Player's unit box touches it
		// from z 38.5 on, so "move Player 0 0 38.5" reaches it.
		ObjectivePick pick = Trigger(At("ObjectivePick", 0, 0, 40), 2).gameObject.AddComponent<ObjectivePick>();
		pick.Stat = stats;
		pick.camera_dummy = Obj("camera_dummy", false);
		pick.Dumm_Player = Obj("Dumm_Player", false);
		pick.Player = player;
		pick.playercam = camera;
		pick.objectivepicked = Obj("objectivepicked");
		pick.audio_Obj = audio;
		pick.HudCanvas = hud;
		Trigger(At("LightCollider", -20, 0, 20), 4).gameObject.AddComponent<LightCollider>();

		TrigerColider gate = With<TrigerColider>("TrigerColider");
		gate.RobotPlayer = player.transform;
		gate.targetobj = At("targetobj", 20, 0, 0).transform;
		gate.ActiveEnemies = Obj("ActiveEnemies", false);

		// The patrol points are the corners of a square from (10, 0, 10) to (20, 0, 20), shared by
		// all three enemies.
		GameObject[] points = { At("Points0", 10, 0, 10), At("Points1", 20, 0, 10), At("Points2", 20, 0, 20), At("Points3", 10, 0, 20) };
		GameObject spark = Obj("Spark"), shootSound = Obj("shootSound");
		shootSound.AddComponent<AudioSource>();
		FollowPointAI robot = Enemy<FollowPointAI>("FollowPointAI", 15, 0, 5);
		robot.gameObject.AddComponent<AudioSource>();
		robot.Player = robot.RobotPlayer = player.transform;
		robot.stop = 2;
		robot.Points = points;
		robot.Spark = spark;
		robot.Damage_hp = 0.2f;
		robot.Spark_Player = Obj("Spark_Player", false);
		robot.Shoot_Sound = new AudioClip("Shoot_Sound");
		robot.shootSound = shootSound;
		robot.hit_Sound = new AudioClip("hit_Sound");
		StaticPoint soldier = Enemy<StaticPoint>("StaticPoint", 5, 0, 15);
		soldier.Player = soldier.RobotPlayer = player.transform;
		soldier.stop = 1;
		soldier.Points = points;
		soldier.Spark = spark;
		soldier.Damage_hp = 0.02f;
		HeliWay heli = Enemy<HeliWay>("HeliWay", 15, 10, 25);
		heli.Player = player.transform;
		heli.stop = 1;
		heli.Points = points;
		heli.PlayerDirection = Obj("PlayerDirection");

		enemyManager spawner = With<enemyManager>("enemyManager");
		// Instantiate puts a copy of the robot into the scene, named "FollowPointAI(Clone)" and
		// pointing at the same points and player; Prefab takes it straight out again, so only the
		// spawner holds it while the original robot stays.
		GameObject enemy = Host.Prefab((GameObject)Object.Instantiate(robot.gameObject));
		enemy.name = "enemy0";
		spawner.enemy = new[] { enemy };
		spawner.spawnPoints = new[] { At("spawnPoints0", 30, 0, 30).transform, At("spawnPoints1", -30, 0, 30).transform };
		spawner.numberofEnimies = 3;
		ShellSpawner shells = With<ShellSpawner>("ShellSpawner");
		GameObject shell = Obj("destroyshell");
		shell.AddComponent<destroyshell>();
		shells.enemy = new[] { Host.Prefab(shell) };
		shells.spawnTime = 0.5f;
		// This object shares the name spawnPoints0 with the one made above; Find returns the first
		// in scene order, the one at (30, 0, 30).
		shells.spawnPoints = new[] { At("spawnPoints0", 0, 1, 1).transform };
		With<gunshoot>("Gunmanager");

		GUIFirstDirect walker = With<GUIFirstDirect>("GUIFirstDirect");
		walker.gameObject.AddComponent<Animator>();
		walker.WalkAnimation = "Walk";
		walker.IdleAnimation = "Idle";
		walker.LeftWalk = "LeftWalk";
		walker.RightWalk = "RightWalk";
		// EasyJoystick raises its events with this object's name, "New joystick", on each frame
		// the stick axes are off centre.
		With<EasyJoystick>("New joystick");

		PositionSetting follow = With<PositionSetting>("PositionSetting");
		follow.myplayer = Obj("myplayer");
		follow.Playerpos = At("Playerpos", 1, 2, 3);
		GameObject sprite = At("Multires", 3, 0, 10);
		sprite.AddComponent<Multires>();
	}
}
