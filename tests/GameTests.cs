/*
 * Plays the game through Host.Main with scripted standard input and captured standard output, then
 * checks the printed lines and the objects of the last screen. After Main returns, that screen's
 * objects stay in Engine.objects, so GameObject.Find still sees them. Screens keeps only the
 * screen lines, and Mission adds the two clicks that reach a mission.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays the started game through the host's commands, from a fresh menu. The engine
// stand-in keeps its state in statics, so the tests stay in this one class and run one at a time.
public class GameTests {

	public GameTests(){
		// xUnit makes a new instance for each test, and PlayerPrefs keeps its values in static
		// memory, so this resets progress and selection that an earlier test stored.
		PlayerPrefs.SetInt("level", 0);
		PlayerPrefs.SetInt("SelectedLevel", 0);
	}

	// What the host printed for these commands: the first screen line, then one a command, with
	// Debug.Log lines between them.
	static string[] Play(params string[] commands){
		StringWriter output = new StringWriter();
		Console.SetIn(new StringReader(string.Join("\n", commands)));
		Console.SetOut(output);
		Host.Main();
		// Each WriteLine gives one entry. The first is the screen printed before any command.
		return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	static string[] Screens(params string[] commands){
		return Play(commands).Where(l => l.StartsWith("screen")).ToArray();
	}

	static string[] Mission(int mission, params string[] then){
		// The selection button counts from zero: mission 9 sends "click Select 8".
		return new[] { "click PlayButton", "click Select " + (mission - 1) }.Concat(then).ToArray();
	}

	static bool Shown(string name){
		// Find only sees active objects whose parents are also active, so a part under an inactive
		// Level or a hidden panel counts as not shown.
		return GameObject.Find(name) != null;
	}

	[Fact]
	public void MainMenuPlayOpensTheLevelSelectionBackReturnsAndExitEndsTheGame(){
		string[] screens = Screens("click PlayButton", "click BackButton", "click ExitButton", "click PlayButton");
		Assert.StartsWith("screen 0", screens[0]);
		Assert.StartsWith("screen 1", screens[1]);
		Assert.StartsWith("screen 0", screens[2]);
		// ExitButton sets quit, so the loop ends after printing that screen and the last
		// PlayButton is never read. That gives four screens: start, selection, menu, and the
		// screen after quitting.
		Assert.Equal(4, screens.Length);
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(3, 3)]
	[InlineData(9, 9)]
	[InlineData(10, 10)]
	public void LevelSelectionLocksTheMissionsAfterTheProgress(int progress, int open){
		PlayerPrefs.SetInt("level", progress);
		Screens("click PlayButton", "wait 0.1");
		for(int i = 1; i <= 10; i++){
			// The (0, 1) case shows that progress 0 still opens mission 1, so Lock2 to Lock10 are
			// shown.
			Assert.Equal(i > open, Shown("Lock" + i));
		}
	}

	[Fact]
	public void PickingAMissionOpensItWithItsObjectiveCountdownAndPlace(){
		string[] screens = Screens(Mission(1, "wait 0.1", "click CloseContinueDailogue"));
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
		// Index 0 is the start, 1 follows PlayButton, 2 follows Select 0, and 3 follows wait 0.1.
		Assert.Contains("ObjectiveDailogue, TimeText \"03:10\", ObjectiveText \"Go to the Gangster's meeting place.", screens[3]);
		Assert.False(Shown("ObjectiveDailogue"));
		Assert.True(Shown("Level1"));
		// Vector3 defines no equality, so Assert.Equal compares the struct's fields by value.
		Assert.Equal(new Vector3(191, -16, 583), GameObject.Find("Player").transform.position);
	}

	[Fact]
	public void TimeOutFailsTheMissionOnceAndStopsTime(){
		string[] lines = Play(Mission(1, "wait 200"));
		// About 2000 frames of 0.1 s run, well past 03:10. Single proves the ad is asked for once,
		// even though Update keeps running after the fail.
		Assert.Single(lines, l => l.StartsWith("ShowAd 1"));
		Assert.True(Shown("LevelFailDailogue"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTheCountdownAndResumeLetsItGoOn(){
		string[] screens = Screens(Mission(1, "wait 1", "click Pause", "wait 5", "click Resume", "wait 1"));
		// Screens 3 to 7 follow wait 1, Pause, wait 5, Resume and wait 1. The time drops one
		// second per unpaused wait and stands still over the paused five.
		Assert.Contains("PauseDailogue, ObjectiveDailogue, TimeText \"03:09\"", screens[5]);
		Assert.Contains("| ObjectiveDailogue, TimeText \"03:08\"", screens[7]);
	}

	[Fact]
	public void MissionOneIsWonAtTheMeetingPlaceAndRaisesOnlyTheCurrentProgress(){
		Play(Mission(1, "touch Gang"));
		Assert.True(Shown("LevelCompleteDailogue"));
		Assert.False(Shown("MeetingPlace"));
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		PlayerPrefs.SetInt("level", 3);
		Play(Mission(1, "touch Gang"));
		Assert.True(Shown("LevelCompleteDailogue"));
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void PrisonerIsReleasedByTheTriggerAndHitForAWinAfterOneAndAHalfSecondsOfPlay(){
		foreach(int mission in new[] { 2, 4, 6, 9 }){
			Play(Mission(mission, "touch ActivatePrisoner"));
			Assert.True(Shown("Prisoner"));
		}
		// The win needs 1.5 s of unpaused time after the hit. Here 1 s plus 0.4 s gives only 1.4
		// s, because the 5 paused seconds don't count.
		Play(Mission(9, "touch ActivatePrisoner", "touch Prisoner", "wait 1", "click Pause", "wait 5", "click Resume", "wait 0.4"));
		GameObject prisoner = GameObject.Find("Prisoner");
		Assert.True(prisoner.GetComponent<Animator>().GetBool("PrisonerHit"));
		Assert.False(prisoner.GetComponent<BoxCollider>().enabled);
		Assert.False(Shown("LevelCompleteDailogue"));
		Assert.Contains("LevelCompleteDailogue", Screens(Mission(9, "touch ActivatePrisoner", "touch Prisoner", "wait 1.5"))[5]);
	}

	[Fact]
	public void GangCarMissionsAreWonOnTheirSmashedCars(){
		string[] screens = Screens(Mission(3, "touch GangsterCar", "wait 1.5"));
		Assert.False(Shown("GangsterCar1"));
		Assert.Contains("LevelCompleteDailogue", screens[4]);
		Play(Mission(7, "touch GangsterCar", "wait 1.5"));
		Assert.False(Shown("GangsterCar1"));
		Assert.False(Shown("LevelCompleteDailogue"));
		// Mission 7 builds GangsterCar1 and GangsterCar2, and one touch leaves it unwon.
		Play(Mission(7, "touch GangsterCar", "touch GangsterCar", "wait 1.5"));
		Assert.True(Shown("LevelCompleteDailogue"));
	}

	[Fact]
	public void ContinueRestartAndMainMenuLeaveTheMission(){
		string[] screens = Screens(Mission(1, "touch Gang", "click Continue", "click Restart", "wait 1", "click MainMenu"));
		Assert.Contains("ObjectiveText \"Catch the prisoner who escaped from jail", screens[4]);
		// Screen 4 follows Continue and screen 5 follows Restart. Both show mission 2's opening
		// state, and screen 6 shows it one second later.
		Assert.Equal(screens[4], screens[5]);
		Assert.Contains("TimeText \"04:09\"", screens[6]);
		Assert.StartsWith("screen 0", screens[7]);
		screens = Screens(Mission(10, "touch GangsterCar", "touch GangsterCar", "wait 1.5", "click Continue"));
		// Screen 6 follows Continue after the last mission.
		Assert.Contains("ObjectiveDailogue, TimeText \"\", ObjectiveText \"Chase down", screens[6]);
		Assert.Equal(10, PlayerPrefs.GetInt("SelectedLevel"));
	}

	[Fact]
	public void HoldingCWritesNumberedScreenshots(){
		// Deleting first means files from an earlier run can't satisfy the checks. Each "key C"
		// holds C for one frame.
		File.Delete("ScreenShot1.png");
		File.Delete("ScreenShot2.png");
		Play("key C", "key C");
		Assert.True(File.Exists("ScreenShot1.png"));
		Assert.True(File.Exists("ScreenShot2.png"));
	}
}
