/*
 * Covers the splash-to-menu timing and the menu's pages (Settings, Store, level selection and bus
 * selection), each checked by which named objects are in view. Escape walks back one step at a
 * time, closing an open popup before it leaves a page, and on the menu it opens the exit page and
 * requests quit. External calls such as sign-in, links and exit are checked through Host.Log
 * entries.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
	[Fact]
	public void Splash_opens_the_menu_after_four_seconds()
	{
		// The menu replaces the splash somewhere between 3.9 and 4.5 seconds.
		Run("wait 3.9");
		Assert.Equal("Splash", Application.loadedLevelName);
		Run("wait 0.6");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Shown("Play"));
	}

	[Fact]
	public void Menu_pages_open_and_Escape_steps_back_to_the_exit_page()
	{
		ToMenu();
		Run("tap Settings", "wait 1");
		Assert.True(Shown("Music"));
		Assert.False(Shown("Play"));
		Run("key Escape", "wait 1", "tap Store", "wait 1");
		Assert.True(Shown("Diamonds") && Shown("CoinsText"));
		Run("key Escape", "wait 1", "tap Play", "wait 1", "tap 1", "wait 1");
		Assert.True(Shown("PlayBtn"));
		// Escape from bus selection returns to level selection, and tapping level 1 again within
		// 0.1 seconds reopens bus selection.
		Run("key Escape", "wait 0.1", "tap 1", "wait 1");
		Assert.True(Object.FindObjectOfType<UIROOT>().busselectionCam.activeSelf);
		Run("key Escape", "wait 1");
		Assert.True(Shown("1"));
		Assert.False(Shown("PlayBtn"));
		Run("key Escape", "wait 1");
		Assert.True(Shown("Play"));
		Assert.False(Host.QuitRequested);
		// Escape on the menu logs the exit-page call and requests quit, which none of the earlier
		// Escapes did.
		Run("key Escape");
		Assert.Contains("MoreGameAction.ShowExitPageByOther", Host.Log);
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void Each_part_of_a_page_plays_only_its_own_pair()
	{
		Run("wait 5");
		GameObject backdrop = GameObject.Find("MenuBackdrop");
		Animator title = GameObject.Find("MenuTitle").GetComponent<Animator>();
		Assert.Equal(1f, backdrop.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(1, title.GetInteger("Index"));
		Assert.Equal(1f, backdrop.transform.localPosition.z);
		Run("tap Settings", "wait 1");
		// Opening Settings makes the menu backdrop transparent and drops the title animator's
		// Index from 1 to 0 while the settings page shows.
		Assert.Equal(0f, backdrop.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0, title.GetInteger("Index"));
		Assert.True(Shown("Music"));
	}

	[Fact]
	public void Escape_closes_an_open_popup_before_it_changes_page()
	{
		ToBusSelection();
		// A fresh install has no coins, so the speed upgrade opens a NotEnoughtPanel; the first
		// Escape closes it without leaving bus selection.
		Run("tap UpgradeSpeed", "wait 1");
		Assert.True(Shown("NotEnoughOK"));
		Run("key Escape", "wait 1.5");
		Assert.Null(Object.FindObjectOfType<NotEnoughtPanel>());
		Assert.True(Shown("PlayBtn"));
		Run("key Escape", "wait 1");
		Assert.True(Shown("1"));
	}

	[Fact]
	public void Settings_switch_music_and_sound_and_open_the_links()
	{
		ToMenu();
		AudioSource music = Object.FindObjectOfType<UIROOT>().bgmusic;
		Assert.False(music.enabled);
		Run("tap Settings", "wait 1", "tap Music", "tap Sound", "tap Privacy", "tap Site");
		Assert.Equal("On", PlayerPrefs.GetString("Music"));
		Assert.True(music.enabled);
		Assert.Equal("On", PlayerPrefs.GetString("Sound"));
		// Privacy and Site each log one OpenURL with an http address.
		Assert.Equal(2, Host.Log.Count(l => l.StartsWith("OpenURL http")));
		Run("tap Music", "tap Sound");
		Assert.Equal("Off", PlayerPrefs.GetString("Music"));
		Assert.False(music.enabled);
		Assert.Equal("Off", PlayerPrefs.GetString("Sound"));
	}

	[Fact]
	public void Store_has_two_shop_pages_with_arrows_and_opens_the_store_panels()
	{
		ToMenu();
		Assert.True(Shown("FreeBadge"));
		Run("tap Store", "wait 1");
		Assert.True(Shown("Diamonds"));
		// The store opens on the Diamonds page with no ArrowFront; ArrowBack moves to the Coins
		// page within 2.5 seconds, and there ArrowBack is gone instead.
		Assert.False(Shown("Coins"));
		Assert.Null(GameObject.Find("ArrowFront"));
		Run("tap ArrowBack", "wait 2.5");
		Assert.True(Shown("Coins"));
		Assert.False(Shown("Diamonds"));
		Assert.Null(GameObject.Find("ArrowBack"));
		Run("tap Coins", "wait 1");
		Assert.True(Shown("StoreCoinsVideo"));
		Run("tap StoreCoinsClose", "wait 1.5", "tap ArrowFront", "wait 2.5", "tap Diamonds", "wait 1");
		Assert.True(Shown("StoreGemsVideo"));
	}

	[Fact]
	public void A_level_button_saves_the_level_and_an_open_level_opens_bus_selection()
	{
		ToMenu();
		Run("tap Play", "wait 1", "tap 1", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.True(Shown("PlayBtn"));
		Assert.False(Shown("1"));
	}

	[Fact]
	public void A_locked_level_shows_the_toast_and_stays_on_level_selection()
	{
		ToMenu();
		Run("tap Play", "wait 1", "tap 2", "wait 1");
		// The chosen level is saved even when it is locked; the toast appears and the page stays
		// on level selection.
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.Equal("LEVEL LOCKED", Text("ToastText"));
		Assert.True(Shown("ToastOK"));
		Assert.True(Shown("2"));
		Assert.False(Shown("PlayBtn"));
	}

	[Fact]
	public void Menu_signs_in_and_shows_achievements_and_the_leaderboard()
	{
		ToMenu();
		Run("tap SignIn", "tap Achievements", "tap Leaderboard");
		// Only these three game-service calls are logged, in tap order.
		Assert.Equal(new[] { "JGameServices.SignIn", "JGameServices.showAchievementsUI", "JGameServices.showLeaderBoard" },
			Host.Log.Where(l => l.StartsWith("JGameServices.")));
	}
}
