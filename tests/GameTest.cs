using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide player loop, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example on a fresh install, with the game's URLs served from a folder
/// (stubs/www unless a test names another), and drives it with the example's commands.
/// </summary>
public abstract class GameTest
{
	protected static readonly string Www = FindWww();

	protected GameTest() : this(Www) { }

	protected GameTest(string wwwRoot)
	{
		Environment.SetEnvironmentVariable("WWW_ROOT", wwwRoot);
		UIROOT.countNo = 0;
		UIROOT.isShowed = false;
		Play.Start();
	}

	/// <summary>Runs commands that show nothing of their own, so a tap that misses fails the test.</summary>
	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Assert.Equal("", Play.Run(command));
	}

	protected static void ToMenu() => Run("wait 4.5");

	protected static void ToBusSelection() => Run("wait 4.5", "tap Play", "wait 1", "tap 1", "wait 1");

	protected static void ToLevel()
	{
		ToBusSelection();
		Run("tap PlayBtn", "wait 1");
	}

	protected static void CompleteLevel() => Run("drive Stop1", "wait 10", "drive Stop2", "wait 11");

	protected static bool Shown(string name) => GameObject.Find(name) is GameObject g && Play.InView(g);

	protected static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;

	protected static int Count(string line) => Host.Log.Count(l => l == line);

	static string FindWww()
	{
		for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			if (Directory.Exists(Path.Combine(dir.FullName, "stubs", "www")))
				return Path.Combine(dir.FullName, "stubs", "www");
		throw new DirectoryNotFoundException("stubs/www");
	}
}
