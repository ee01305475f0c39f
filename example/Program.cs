using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads "Splash", then runs one command a line from standard input,
/// with the game's log lines printed as they come:
///   tap NAME      taps the object where the main camera (or, for a GUI texture, the screen) shows it
///   key KEY       presses a key for one frame (Escape)
///   drive NAME    moves the player's bus onto that object, as the player's driving would
///   wait SECONDS  lets frames pass
///   look          the tappable objects and texts in the main camera's view
///   prefs         the saved PlayerPrefs
/// End of input or Application.Quit ends it.
/// </summary>
public static class Play
{
	public const float FrameTime = 1 / 30f;

	public static void Main()
	{
		Start();
		for (string line; !Host.QuitRequested && (line = Console.ReadLine()) != null;)
		{
			Console.WriteLine("> " + line);
			string shown = Run(line);
			if (shown != "")
				Console.WriteLine(shown);
		}
	}

	/// <summary>A fresh install: every saved value forgotten, the splash loaded.</summary>
	public static void Start()
	{
		Host.Reset();
		Scenes.Register();
		Application.LoadLevel("Splash");
		Frames(1);
	}

	/// <summary>Runs one command and returns what it shows besides the game's log.</summary>
	public static string Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string name = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
		case "tap":
			return Tap(name);
		case "key":
			Host.SetInput(Input.mousePosition, false, false, Enum.Parse<KeyCode>(name));
			Frames(1);
			return "";
		case "drive":
			return Drive(name);
		case "wait":
			Frames((int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) / FrameTime));
			return "";
		case "look":
			return Look();
		case "prefs":
			return string.Join("\n", Host.Prefs.Select(p => p.Key + " = " + p.Value));
		default:
			return "unknown command: " + line;
		}
	}

	public static bool InView(GameObject g) => Camera.main && OnScreen(Camera.main.WorldToScreenPoint(g.transform.position));

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Host.QuitRequested; i++)
			Host.Step(FrameTime);
	}

	// A press in one frame and the release in the next, as a finger's tap.
	static string Tap(string name)
	{
		GameObject target = GameObject.Find(name);
		if (!target)
			return "no " + name;
		GUITexture gui = target.GetComponent<GUITexture>();
		Vector3 point = gui ? Center(gui.GetScreenRect()) : Camera.main.WorldToScreenPoint(target.transform.position);
		if (!OnScreen(point))
			return name + " is not in view";
		Host.SetInput(point, true, false);
		Frames(1);
		Host.SetInput(point, false, true);
		Frames(1);
		return "";
	}

	static string Drive(string name)
	{
		GameObject target = GameObject.Find(name);
		PassengerHandler bus = UnityEngine.Object.FindObjectOfType<PassengerHandler>();
		if (!target || !bus)
			return "no " + (bus ? name : "bus");
		bus.transform.position = target.transform.position;
		Frames(1);
		return "";
	}

	static string Look()
	{
		var lines = new List<string> { "scene " + Application.loadedLevelName };
		lines.Add("buttons: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<JButton>().Where(b => InView(b.gameObject)).Select(b => b.name)));
		lines.AddRange(UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(t => t.text != "" && InView(t.gameObject)).Select(t => t.name + ": " + t.text.Replace("\n", " ")));
		lines.AddRange(UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.name + ": " + t.text));
		lines.AddRange(UnityEngine.Object.FindObjectsOfType<GUITexture>().Where(g => g.texture && OnScreen(Center(g.GetScreenRect()))).Select(g => g.name + ": " + g.texture.name));
		return string.Join("\n", lines);
	}

	static Vector3 Center(Rect r) => new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);

	static bool OnScreen(Vector3 p) => p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
}
