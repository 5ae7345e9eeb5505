using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays the started game through the host's commands, from a fresh menu. The engine
// stand-in keeps its state in statics, so the tests stay in this one class and run one at a time.
public class GameTests {

	public GameTests(){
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
		return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	static string[] Screens(params string[] commands){
		return Play(commands).Where(l => l.StartsWith("screen")).ToArray();
	}

	[Fact]
	public void MainMenuPlayOpensTheLevelSelection(){
		string[] screens = Screens("click PlayButton");
		Assert.StartsWith("screen 0", screens[0]);
		Assert.StartsWith("screen 1", screens[1]);
	}
}
