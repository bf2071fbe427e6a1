/*
 * Checks the rules and edges that the job tests rest on, with the same Play helpers: commands that
 * are repeated or given in the wrong menu, empty input, clamped counts, the ends of each arrow
 * list, and the routes the AI walks. Each test starts with Load, so the prefs, time and input are
 * fresh.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The rules, branches and edges that the jobs rest on.
/// </summary>
public class RuleTests
{
	[Fact]
	public void TheMenuAdComesEveryOtherVisitAndASecondEscapeChangesNothing()
	{
		// A second Escape changes nothing. Leaving for scene 1 and coming back adds no Unity ad,
		// so the count stays at 1.
		Load(0);
		Cmd("key Escape");
		Cmd("key Escape");
		Assert.Equal(1, Logged("Chartboost interstitial shown"));
		Assert.False(Shown("hideAll0"));
		Cmd("send MainMenuScript ButtonPlay");
		Cmd("send registerScript OnBtnBack");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Logged("Unity ad shown"));
	}

	[Fact]
	public void AnEmptyNameIsSavedAsGuest()
	{
		Load(1, ("name", "Ann"));
		// An empty name replaces the saved one with Guest.
		Cmd("type myname");
		Assert.Equal("Guest", PlayerPrefs.GetString("name"));
	}

	[Fact]
	public void LockedVehiclesOpenTheRightDialogAndTheArrowsStopAtTheEnds()
	{
		// With 150 of cash, declining List1 saves nothing. List2 costs more than the cash on hand,
		// so cashDialog rises to -1.24 while unlockDialog stays at -8.
		Load(2, ("totalScore", 150));
		Cmd("tap rightButton");
		Cmd("tap selectButton");
		Run(1.1f);
		Cmd("tap unlockDialogNoButton");
		Run(1.1f);
		Assert.Equal(-8f, Y("unlockDialog"));
		Assert.Equal(0, PlayerPrefs.GetInt("Vehicle2"));
		Cmd("tap rightButton");
		Cmd("tap selectButton");
		Run(1.1f);
		Assert.Equal(-1.24f, Y("cashDialog"), 4);
		Assert.Equal(-8f, Y("unlockDialog"));
		Cmd("tap cashDialogButton");
		Run(1.1f);
		Assert.Equal(-8f, Y("cashDialog"));
		// List3 is the last vehicle, so its right arrow is hidden.
		Cmd("tap rightButton");
		Assert.True(Shown("List3"));
		Assert.False(Shown("rightButton"));
		Cmd("tap backButton");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TheUnlockCountIsClampedAndTheLevelArrowsStopAtTheEnds()
	{
		// A count of 99 is clamped, which enables all ten buttons. Nine presses of nextLevel reach
		// the last page, levels9, where the right arrow is hidden.
		Load(3, ("unlockedLevels", 99));
		Assert.True(System.Array.TrueForAll(Get<Exc_LevelSelection>().levels, b => b.interactable));
		for (int i = 0; i < 9; i++) Cmd("send Exc_LevelSelection nextLevel");
		Assert.True(Shown("levels9"));
		Assert.False(Shown("rightbtn"));
		Cmd("send Exc_LevelSelection ButtonBack");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void MenuNamesActOnlyInsideTheirMenuAndHitsAreIgnoredWhilePaused()
	{
		Load(4, ("Vehicle", 1));
		GamStats stats = Get<GamStats>();
		// Replay, Next and Main do nothing outside their menus, so the same GamStats remains.
		// While paused, damage is ignored and Next does not load a level.
		Cmd("send GamStats BtnAction Replay");
		Cmd("send GamStats BtnAction Next");
		Cmd("send GamStats BtnAction Main");
		Assert.Same(stats, Get<GamStats>());
		Cmd("send GamStats BtnAction Pause");
		Cmd("send GamStats CalculatePlayerHealth 30");
		Assert.Equal(100f, stats.PlayerHP.value);
		Cmd("send GamStats BtnAction Next");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void AKillIsNotCountedWhenNoEnemyIsLeft()
	{
		Load(4, ("Vehicle", 1));
		// With all three enemies inactive, ChkTarget counts no kill and plays no sound.
		foreach (string enemy in new[] { "FollowPointAI", "StaticPoint", "HeliWay" }) Find(enemy).SetActive(false);
		Cmd("send GamStats ChkTarget");
		Assert.Equal(0, Get<GamStats>().kill_count);
		Assert.Equal(0, Logged("Sound: Die_SOund"));
	}

	[Fact]
	public void TheRobotsPatrolBackToTheFirstPointAndTheHelicopterHalts()
	{
		Load(4, ("Vehicle", 1));
		List<string> robot = new List<string> { "Points0" };
		// 1500 frames is 30 s of play. Only changes of point are recorded, so the list shows the
		// robot's route, which loops from Points2 back to Points0, while the helicopter stays on
		// Points2.
		for (int i = 0; i < 1500; i++)
		{
			Run(0.02f);
			string point = Get<FollowPointAI>().currentPoint.name;
			if (point != robot[robot.Count - 1]) robot.Add(point);
		}
		Assert.Equal(new[] { "Points0", "Points1", "Points2", "Points0" }, robot.GetRange(0, 4));
		Assert.Equal("Points2", Get<HeliWay>().currentPoint.name);
	}

	[Fact]
	public void TheUnlockedCountNeverFalls()
	{
		Load(4, ("Vehicle", 1), ("unlockedLevels", 5));
		// Completing the level with 5 already unlocked leaves the count at 5.
		Cmd("move Player 0 0 40");
		Run(4.1f);
		Assert.True(Shown("LevelComplete"));
		Assert.Equal(5, PlayerPrefs.GetInt("unlockedLevels"));
	}
}
