using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Runs the player as a user does: a start, then typed commands.
public abstract class Game {

	protected static void Start (params (string key, int value)[] saved) {
		PlayerPrefs.DeleteAll ();
		foreach (var (key, value) in saved)
			PlayerPrefs.SetInt (key, value);
		Player.Start ();
	}

	// Runs the commands and returns what they printed.
	protected static string Run (params string[] lines) {
		var output = new StringWriter ();
		var console = Console.Out;
		Console.SetOut (output);
		try {
			foreach (var line in lines)
				Player.Run (line);
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	protected static GameObject Find (string name) => EngineLoop.objects.Last (g => g.name == name);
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
