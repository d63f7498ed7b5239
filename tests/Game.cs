using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Runs the player as a user does: a start, then typed commands.
public abstract class Game {

	// A fresh start, with no saved progress but what the test saves; returns what the start printed.
	protected static string Start (params (string key, int value)[] saved) {
		PlayerPrefs.DeleteAll ();
		foreach (var (key, value) in saved)
			PlayerPrefs.SetInt (key, value);
		return Output (Player.Start);
	}

	protected static string Run (params string[] lines) => Output (() => {
		foreach (var line in lines)
			Player.Run (line);
	});

	// What the call printed.
	protected static string Output (Action call) {
		var output = new StringWriter ();
		var console = Console.Out;
		Console.SetOut (output);
		try {
			call ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	// The shown object of that name, else the last made.
	protected static GameObject Find (string name) => EngineLoop.objects.OrderBy (g => g.activeInHierarchy).Last (g => g.name == name);
	protected static bool Shown (string name) => Find (name).activeInHierarchy;
	// Starts a level from the list, with every level open and cars 2 and 3 bought.
	protected static void Play (int car, int level) {
		Start (("levelunlock", 10), ("car1", 1), ("car2", 1));
		for (int i = 1; i < car; i++)
			Run ("click Right");
		Run ("click Select", "click Level" + level, "click Next", "wait 1.1");
	}

	protected static string Text (string name) => Find (name).GetComponent<Text> ().text;
}

public class StartTests : Game {

	[Fact]
	public void SelectThenLevelOneAndNextStartsLevelOneWithCarOne () {
		Start ();
		Run ("click Select", "click Level1", "click Next", "wait 1.1");
		Assert.True (Shown ("car1"));
		Assert.True (Shown ("Level1"));
		Assert.False (Shown ("car2") || Shown ("Level2"));
		Assert.Equal ("01:59", Text ("Time_text"));
	}
}
