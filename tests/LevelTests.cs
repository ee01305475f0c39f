/*
 * Plays a level from bus selection through to the LevelCompleted scene, checking the bus choice
 * and paint, pause and retry, stop pickups with their XP, the completion screenshot and AI car
 * routes. Levels run in the Loading scene and progress is driven by drive and wait commands, so
 * the assertions pin how many seconds each stop sequence takes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : GameTest
{
	/// <summary>
	/// XPLabel is a UI Text, unlike the TextMesh labels read by the Text helper.
	/// </summary>
	static string XPLabel => GameObject.Find("XPLabel").GetComponent<Text>().text;

	[Fact]
	public void Play_loads_the_chosen_level_with_the_chosen_bus_painted_and_Retry_and_Home_work()
	{
		// Bus 9 is unlocked through its pref first; eight BusFront taps from bus 1 then select it.
		PlayerPrefs.SetString("IsBusLock9", "false");
		ToBusSelection();
		for (int i = 0; i < 8; i++)
			Run("tap BusFront");
		Run("wait 0.5", "tap PlayBtn", "wait 1");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(9, PlayerPrefs.GetInt("BusNo"));
		Assert.NotNull(GameObject.Find("Level1"));
		Assert.Null(GameObject.Find("Level2"));
		PassengerHandler bus = Object.FindObjectOfType<PassengerHandler>();
		Assert.Equal(30, bus.transform.position.z);
		// The chosen bus reaches the level both as the BusNo pref and as the Bus9 texture on the
		// body mesh.
		Assert.Equal("Bus9", bus.GetComponent<BusAvatar>().bodyMesh.materials[0].GetTexture(0).name);
		Run("tap PauseBtn", "tap Retry", "wait 1");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		// Retry reloads the level, so a new PassengerHandler replaces the old one and time scale
		// is back at 1 after the pause.
		Assert.NotEqual(bus, Object.FindObjectOfType<PassengerHandler>());
		Run("tap PauseBtn", "tap Home", "wait 1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Shown("Play"));
	}

	[Fact]
	public void Both_stops_board_passengers_add_their_XP_and_complete_the_level()
	{
		PlayerPrefs.SetString("Sound", "On");
		ToLevel();
		Assert.Equal("XP POINT : 0", XPLabel);
		// Stop 1 runs on a timeline: within 0.5 seconds the pickup is counted and the passenger
		// moves onto the bus, by 8.5 seconds the 50 XP is added and the stop camera is gone, and
		// the gain text shows at 9.5, hides by 11 and is destroyed by 12.5 seconds.
		Run("drive Stop1", "wait 0.5");
		Assert.Equal(1, PlayerPrefs.GetInt("StopPickUp"));
		Assert.NotNull(GameObject.Find("Fade"));
		Assert.NotNull(GameObject.Find("BusPassenger1"));
		Assert.Null(GameObject.Find("Stop1Passenger"));
		Assert.NotNull(GameObject.Find("Stop1Cam"));
		Assert.NotNull(GameObject.Find("Stop1Cam2"));
		Assert.NotNull(GameObject.Find("BusStopMusic(Clone)"));
		Run("wait 8");
		Assert.Equal("XP POINT : 50", XPLabel);
		Assert.NotNull(GameObject.Find("Stop1Passenger"));
		Assert.Null(GameObject.Find("BusPassenger1"));
		Assert.Null(GameObject.Find("Stop1Cam"));
		Run("wait 1");
		Assert.Equal("50 XP", Text("GainPointText"));
		Assert.True(Shown("GainPointText"));
		Run("wait 1.5");
		Assert.False(Shown("GainPointText"));
		Run("wait 1.5");
		Assert.Null(GameObject.Find("GainPointText"));
		Run("drive Stop2", "wait 9.5");
		// Stop 2 adds 100 XP, so 50 + 100 = 150, and records Ach2; the LevelCompleted scene
		// follows about a second later.
		Assert.Equal("XP POINT : 150", XPLabel);
		Assert.Equal("Ach2", PlayerPrefs.GetString("AchType"));
		Assert.Equal("Loading", Application.loadedLevelName);
		Run("wait 1");
		Assert.Equal("LevelCompleted", Application.loadedLevelName);
	}

	[Fact]
	public void Finishing_a_level_opens_the_next_and_Home_returns_to_level_selection()
	{
		ToLevel();
		CompleteLevel();
		Run("tap Home", "wait 1");
		Assert.True(Shown("2"));
		Run("tap 2", "wait 1");
		Assert.True(Shown("PlayBtn"));
		Run("tap PlayBtn", "wait 1");
		Assert.NotNull(GameObject.Find("Level2"));
		// XP carries into the next level instead of restarting at 0.
		Assert.Equal("XP POINT : 150", XPLabel);
	}

	[Fact]
	public void Completing_a_level_writes_the_screenshot_and_hands_the_share_to_Android()
	{
		ToLevel();
		CompleteLevel();
		const string parse = "Android android.net.Uri.parse(file://";
		string path = Host.Log.Single(l => l.StartsWith(parse)).Substring(parse.Length).TrimEnd(')');
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(path).Take(4));
		Assert.Contains(Host.Log, l => l.EndsWith(".ShareMeClick(com.unity3d.player.UnityPlayer.currentActivity)"));
	}

	[Fact]
	public void Escape_and_the_pause_button_pause_and_resume_the_level()
	{
		ToLevel();
		Run("key Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Object.FindObjectOfType<PausePage>());
		Assert.False(GameObject.Find("PauseBtn").GetComponent<Image>().enabled);
		Run("tap Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Object.FindObjectOfType<PausePage>());
		Assert.True(GameObject.Find("PauseBtn").GetComponent<Image>().enabled);
		Run("tap PauseBtn");
		Assert.Equal(0, Time.timeScale);
		Run("key Escape");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void A_paused_level_does_not_complete()
	{
		ToLevel();
		// Pausing right after the second stop freezes it: 30 paused seconds neither complete the
		// level nor add XP, while 10.5 seconds after resuming the level completes.
		Run("drive Stop1", "wait 10", "drive Stop2", "key Escape", "wait 30");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("XP POINT : 50", XPLabel);
		Run("key Escape", "wait 10.5");
		Assert.Equal("LevelCompleted", Application.loadedLevelName);
	}

	[Fact]
	public void AI_cars_drive_round_all_their_waypoints()
	{
		ToLevel();
		AICarMe car = Object.FindObjectOfType<AICarMe>();
		var targets = new List<string>();
		// Sampling every 0.25 seconds for 50 rounds records each change of target, so the list
		// shows the waypoint order, including the wrap from Waypoint4 back to Waypoint1.
		for (int i = 0; i < 50; i++)
		{
			Run("wait 0.25");
			if (targets.LastOrDefault() != car.targetObj.name)
				targets.Add(car.targetObj.name);
		}
		Assert.Equal(new[] { "Waypoint2", "Waypoint3", "Waypoint4", "Waypoint1", "Waypoint2" }, targets.Take(5));
	}
}
