/*
 * Plays each scene of the game from end to end through the Play helpers, one test per job. Load
 * resets the prefs, time, input and quit flag, seeds the given prefs, opens a scene by index and
 * runs two 0.02-second frames. Cmd passes a command line to Program.Run, and Run advances the host
 * in 0.02-second frames. The asserts then read the scene through Shown, Y, Text, Find and Get, and
 * read the console through Logged, which counts exact lines written since the last Load. Load does
 * not reset Advertisement.ready, so a test that changes it must set it back.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Play;

/// <summary>
/// One test a job of the game, played through the start's scenes and commands.
/// </summary>
public class JobTests
{
	[Fact]
	public void MainMenuSetsUpAdsOpensTheExitDialogAndPlays()
	{
		// The two frames that Load runs are enough for the menu to log its ad setup and one Unity
		// ad.
		Load(0);
		Assert.Equal(1, Logged("Ads initialized"));
		Assert.Equal(1, Logged("Unity ad shown"));
		// Escape opens exit dialog exitDia, hides hideAll0 and shows one Chartboost interstitial,
		// and ButtonNo undoes both visibility changes.
		Cmd("key Escape");
		Assert.True(Shown("exitDia"));
		Assert.False(Shown("hideAll0"));
		Assert.Equal(1, Logged("Chartboost interstitial shown"));
		Cmd("send MainMenuScript ButtonNo");
		Assert.False(Shown("exitDia"));
		Assert.True(Shown("hideAll0"));
		Cmd("send MainMenuScript ButtonMore");
		Assert.Equal(1, Logged("More apps shown"));
		// ButtonYes is seen only through Host.quit, which Load sets back to false; ButtonPlay on
		// the same scene then opens scene 1.
		Cmd("send MainMenuScript ButtonYes");
		Assert.True(Host.quit);
		Cmd("send MainMenuScript ButtonPlay");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void NameEntrySavesTheNameAndMovesOn()
	{
		Load(1);
		// Everything after the field name, spaces included, is saved as the name.
		Cmd("type myname Ann Lee");
		Assert.Equal("Ann Lee", PlayerPrefs.GetString("name"));
		Cmd("send registerScript OnBtnNext");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void VehicleSelectionBuysTheNextVehicleAndSelectsIt()
	{
		// The cash shows with a space on each side, and the first vehicle is on show, so there is
		// no left arrow and no lock.
		Load(2, ("totalScore", 100));
		Assert.Equal(" $100 ", Find("totalEarningTxt").GetComponent<TextMesh>().text);
		Assert.False(Shown("leftButton"));
		Assert.False(Shown("lockedImage"));
		Cmd("tap rightButton");
		Assert.True(Shown("List1"));
		Assert.False(Shown("List0"));
		Assert.True(Shown("leftButton"));
		Assert.True(Shown("lockedImage"));
		// Run(1.1f) is 55 frames, enough for the dialog to slide up to y = -1.
		Cmd("tap selectButton");
		Run(1.1f);
		Assert.Equal(-1f, Y("unlockDialog"));
		Cmd("tap unlockDialogYesButton");
		Run(1.1f);
		// Yes spends the whole 100 of cash, which takes it to 0, slides the dialog back down to -8
		// and clears the lock.
		Assert.Equal(0, PlayerPrefs.GetInt("totalScore"));
		Assert.Equal(-8f, Y("unlockDialog"));
		Assert.False(Shown("lockedImage"));
		Cmd("tap selectButton");
		// List1, once bought and selected, is stored as Vehicle 2, and scene 3 opens.
		Assert.Equal(2, PlayerPrefs.GetInt("Vehicle"));
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelectionEnablesUnlockedLevelsAndOpensOne()
	{
		// Two unlocked levels enable the first three of the ten buttons, and the scene shows one
		// AdMob interstitial on load.
		Load(3, ("unlockedLevels", 2));
		Assert.Equal(1, Logged("AdMob interstitial shown"));
		Assert.Equal(new[] { true, true, true, false, false, false, false, false, false, false }, System.Array.ConvertAll(Get<Exc_LevelSelection>().levels, b => b.interactable));
		Assert.False(Shown("leftbtn"));
		Cmd("send Exc_LevelSelection nextLevel");
		Assert.True(Shown("levels1"));
		Assert.False(Shown("levels0"));
		Assert.True(Shown("leftbtn"));
		// OpenLevel is sent straight through SendMessage with an int. The loading screen goes
		// under canvasObj at once, and one frame later scene 5 is loaded.
		Find("Exc_LevelSelection").SendMessage("OpenLevel", 5);
		Assert.True(Shown("loading"));
		Assert.Equal(Find("canvasObj").transform, Find("Loading").transform.parent);
		Run(0.02f);
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void LevelIntroShowsTheVehicleCamerasAndTypedObjective()
	{
		// Vehicle 2 shows the robot numbered 1. The cameras switch at 8 s, and after one more
		// second the objective has typed 9 to 11 characters, a range that allows for frame timing.
		Load(4, ("Vehicle", 2), ("name", "Ann"));
		Assert.True(Shown("HeliRobotSelection1"));
		Run(8f);
		Assert.False(Shown("cams0"));
		Assert.True(Shown("cams1"));
		Run(1f);
		Assert.InRange(Text("Obj_Text").Length, 9, 11);
		Assert.StartsWith("Hello! Co", Text("Obj_Text"));
		// At 21.1 s the intro ends: cams2 is on, the robot is swapped and the objective panel
		// shows. Then, 1.5 s later, the panel gives way to the player, the HUD and the saved name.
		Run(12.1f);
		Assert.True(Shown("cams2"));
		Assert.True(Shown("JumpHeliRobot"));
		Assert.False(Shown("HeliRobot"));
		Assert.True(Shown("Obj_Panels0"));
		Run(1.5f);
		Assert.False(Shown("Obj_Panels0"));
		Assert.True(Shown("PlayerAsset0"));
		Assert.True(Shown("HudCanvas"));
		Assert.Equal("Ann", Text("playername"));
	}

	[Fact]
	public void OkSwapsTheRobotAndShowsTheLevelThenTheSmoke()
	{
		Load(4, ("Vehicle", 3));
		// ok skips the intro. The level and HUD show within 0.9 s, and the smoke appears only
		// between 0.9 s and 2.1 s.
		Cmd("send GamStats BtnAction ok");
		Assert.False(Shown("HeliRobot"));
		Assert.True(Shown("JumpHeliRobot"));
		Assert.True(Shown("playerSelection2"));
		Run(0.9f);
		Assert.True(Shown("Level_Asset0"));
		Assert.True(Shown("HudCanvas"));
		Assert.False(Shown("smoke"));
		Run(1.2f);
		Assert.True(Shown("smoke"));
		Cmd("send GamStats BtnAction okmsg");
		Assert.False(Shown("msgbox"));
	}

	[Fact]
	public void CountdownShowsMinutesAndSecondsThenFailsOnce()
	{
		Load(4, ("Vehicle", 1));
		// After one frame 65.48 s is left, which shows as 1 minute and 5 seconds, with the
		// fraction dropped.
		Get<GamStats>().timeleft = 65.5f;
		Run(0.02f);
		Assert.Equal("01:05", Get<GamStats>().timer.text);
		// The 0.05 s left runs out within three frames. The remaining frames of the second must
		// not raise a second fail, so exactly one AdMob interstitial is logged.
		Get<GamStats>().timeleft = 0.05f;
		Run(1f);
		Assert.True(Shown("GameOver"));
		Assert.Equal("00:00", Text("RemainingTimeOver"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, Logged("AdMob interstitial shown"));
	}

	[Fact]
	public void PauseResumeAndTheLevelMenus()
	{
		Load(4, ("Vehicle", 1));
		// Pause stops time, hides the HUD and the audio, and shows a Unity ad.
		Cmd("send GamStats BtnAction Pause");
		Assert.True(Shown("PauseMenu"));
		Assert.False(Shown("HudCanvas"));
		Assert.False(Shown("audio_Obj"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, Logged("Unity ad shown"));
		Cmd("send GamStats BtnAction Resume");
		Assert.False(Shown("PauseMenu"));
		Assert.True(Shown("audio_Obj"));
		Assert.Equal(1f, Time.timeScale);
		// With no ad ready the pause shows none at once, and the ad is shown within the next 0.6 s
		// (30 frames), for two in all. Setting ready back to true also keeps the later tests' ads
		// working.
		Advertisement.ready = false;
		Cmd("send GamStats BtnAction Pause");
		Advertisement.ready = true;
		Run(0.6f);
		Assert.Equal(2, Logged("Unity ad shown"));
		Cmd("send GamStats BtnAction Resume");
		// Next in menu 1 and Replay in menu 2 both open scene 5. Replay builds a new GamStats
		// rather than reusing the old one.
		Cmd("send GamStats LoadMenu 1");
		Cmd("send GamStats BtnAction Next");
		Assert.Equal(5, Application.loadedLevel);
		Cmd("send GamStats LoadMenu 2");
		GamStats before = Get<GamStats>();
		Cmd("send GamStats BtnAction Replay");
		Assert.Equal(5, Application.loadedLevel);
		Assert.NotSame(before, Get<GamStats>());
		Cmd("send GamStats BtnAction Pause");
		// Main from the pause menu opens scene 0 and sets time back to 1.
		Cmd("send GamStats BtnAction Main");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AKillCountsAndTurnsTheEnemiesToAttack()
	{
		Load(4, ("Vehicle", 1));
		// Run(13f) gets past the intro. The kill drops the enemy to y = 0, shows 1 of 5 and sets
		// all three attack flags.
		Run(13f);
		Find("FollowPointAI").transform.position = new Vector3(15, 5, 5);
		Cmd("send GamStats ChkTarget");
		Assert.Equal(0f, Y("FollowPointAI"));
		Assert.Equal("1/5", Get<GamStats>().totalkill.text);
		Assert.Equal(1, Logged("Sound: Die_SOund"));
		Assert.True(FollowPointAI.attack && StaticPoint.attack && HeliWay.attack);
		// Within 3 s the enemy closes to 2 units of the player and fires, which costs the player
		// health.
		Run(3f);
		Assert.InRange(Vector3.Distance(Find("FollowPointAI").transform.position, Find("Player").transform.position), 0f, 2f);
		Assert.Equal("Fire_standing", Find("FollowPointAI").GetComponent<Animation>().playing);
		Assert.True(Shown("Spark"));
		Assert.True(Logged("Sound: Shoot_Sound") > 0);
		Assert.True(Get<GamStats>().PlayerHP.value < 100f);
	}

	[Fact]
	public void HealthRunsOutAndTheFailMenuFollows()
	{
		Load(4, ("Vehicle", 1));
		// 60 damage takes 100 to 40, and a further 40 reaches 0. The fail menu then comes between
		// 2.9 s and 3.1 s after death.
		GameObject.Find("GamStats").SendMessage("CalculatePlayerHealth", 60f);
		Assert.Equal(40f, Get<GamStats>().PlayerHP.value);
		Cmd("send GamStats CalculatePlayerHealth 40");
		Assert.False(Shown("PlayerCamera"));
		Assert.True(Shown("Die_Camera"));
		Assert.False(Shown("audio_Obj"));
		Run(2.9f);
		Assert.False(Shown("GameOver"));
		Run(0.2f);
		Assert.True(Shown("GameOver"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void PickingTheObjectiveCompletesTheLevel()
	{
		Load(5, ("Vehicle", 1));
		// Reaching z = 40 in scene 5 swaps in the dummy player and camera. Level complete follows
		// within 4.1 s and saves 2 unlocked levels.
		Cmd("move Player 0 0 40");
		Assert.False(Shown("Player"));
		Assert.True(Shown("Dumm_Player"));
		Assert.True(Shown("camera_dummy"));
		Run(4.1f);
		Assert.True(Shown("LevelComplete"));
		Assert.False(Shown("HudCanvas"));
		Assert.Equal(2, PlayerPrefs.GetInt("unlockedLevels"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void TheSearchLightFailsTheLevel()
	{
		Load(4, ("Vehicle", 1));
		// The search light fails the level in the move itself, before any frame runs.
		Cmd("move Player -20 0 20");
		Assert.True(Shown("GameOver"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void ThePlayerNearTheTargetWakesTheEnemyGroup()
	{
		Load(4, ("Vehicle", 1));
		// The enemy group wakes between a z of 11 and a z of 9 at the same x.
		Cmd("move Player 20 0 11");
		Assert.False(Shown("ActiveEnemies"));
		Cmd("move Player 20 0 9");
		Assert.True(Shown("ActiveEnemies"));
	}

	[Fact]
	public void SpawnersStopAtTheCapAndShellsComeOnlyWhileFiring()
	{
		Load(4, ("Vehicle", 1));
		// After 20 s the spawner has stopped at three clones. Firing for 1.1 s leaves two shells,
		// which last at least 1 s and are gone 2.5 s after firing starts.
		Run(20f);
		Assert.Equal(3, Count("enemy0(Clone)"));
		Assert.Equal(0, Count("destroyshell(Clone)"));
		Cmd("fire 1.1");
		Assert.Equal(2, Count("destroyshell(Clone)"));
		Run(1f);
		Assert.Equal(2, Count("destroyshell(Clone)"));
		Run(1.5f);
		Assert.Equal(0, Count("destroyshell(Clone)"));
	}

	[Fact]
	public void ScoreAddsToCashAndABeatenHighScoreIsSaved()
	{
		// Two scores take the cash from 5 to 45, so each adds 20, and the score shows 40. The high
		// score of 30 is only replaced with 40 when the player leaves through Main.
		Load(4, ("Vehicle", 1), ("HighScore", 30), ("totalScore", 5));
		Cmd("send ScoreManager ScoreCounter");
		Cmd("send ScoreManager ScoreCounter");
		Assert.Equal(45, PlayerPrefs.GetInt("totalScore"));
		Assert.Equal("40", Get<ScoreManager>().scoretext.text);
		Assert.Equal("30", Get<ScoreManager>().highPointsComp.text);
		Cmd("send GamStats BtnAction Pause");
		Cmd("send GamStats BtnAction Main");
		Assert.Equal(40, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void JoystickPlaysTheWalkAnimations()
	{
		Load(4, ("Vehicle", 1));
		Animator animator = Find("GUIFirstDirect").GetComponent<Animator>();
		// Forward after a right turn keeps RightWalk. A deflection of 0.05 is too small to leave
		// Idle.
		Cmd("stick 0 1");
		Assert.Equal("Walk", animator.playing);
		Cmd("stick 1 0");
		Assert.Equal("RightWalk", animator.playing);
		Cmd("stick 0 1");
		Assert.Equal("RightWalk", animator.playing);
		Cmd("stick 0 0");
		Assert.Equal("Idle", animator.playing);
		Cmd("stick 0.05 0");
		Assert.Equal("Idle", animator.playing);
		Cmd("stick -1 0");
		Assert.Equal("LeftWalk", animator.playing);
		Cmd("stick 0 0");
	}

	[Fact]
	public void PositionFollowsPlayerpos()
	{
		Load(4, ("Vehicle", 1));
		Cmd("move Playerpos 5 0 7");
		// The positions are compared as one-decimal strings, so small float error still passes.
		Assert.Equal(new Vector3(5, 0, 7).ToString(), Find("myplayer").transform.position.ToString());
	}

	[Fact]
	public void SpritesFitTheScreenAndDesignPointsMapToPixels()
	{
		Load(4, ("Vehicle", 1));
		Transform sprite = Find("Multires").transform;
		// Load sets the screen to 1280 by 720, so the scale is 0.6 × 1280 / 720, about 1.0667, and
		// the position is three times that, about 3.2. getX maps 400 to 640 (× 1.6) and getY maps
		// 240 to 360 (× 1.5).
		Assert.Equal(0.6f * 1280 / 720, sprite.localScale.x, 4);
		Assert.Equal(3f * 0.6f * 1280 / 720, sprite.localPosition.x, 4);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.Equal(640f, Utils.getX(400), 3);
		Assert.Equal(360f, Utils.getY(240), 3);
	}
}
