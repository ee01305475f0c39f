/*
 * Drives the game through scripted steps and checks the ad layer by the lines it writes to
 * Host.Log: which network each screen shows, how interstitials are spaced, the small banner, and
 * what happens when the ad file cannot be read or names an unknown network. Two of the classes
 * hand the GameTest base a folder of their own.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
	[Fact]
	public void The_ad_file_picks_a_network_per_screen_and_the_services_start()
	{
		PlayerPrefs.SetInt("Level", 3);
		Run("wait 18");
		Assert.Equal(1, Count("Chartboost.Show"));
		Assert.Contains("c  adfadfadf", Host.Log);
		Assert.Contains("JGoogleDll.LoadInterstitialAd", Host.Log);
		Assert.Contains("JGoogleDll.CreateBannerUpperCneter", Host.Log);
		Assert.Contains("JGplusCaller.CreateGPlusButton 64,72", Host.Log);
		Assert.Contains("JNotificationNative.SetLocalNotification", Host.Log);
		Assert.NotNull(GameObject.Find("AdController").GetComponent<PushNotificationsAndroid>());
		Run("tap Store", "wait 1");
		Assert.Contains("AdColony.ShowVideoAd YOUR_ADCOLONY_ZONE_ID_1", Host.Log);
		// By the time Play has been tapped the count has gone from 1 to 3.
		Run("key Escape", "wait 1", "tap Play", "wait 1");
		Assert.Equal(3, Count("Chartboost.Show"));
	}

	[Fact]
	public void Ad_spacing_holds_an_interstitial_back_until_adtime_has_passed()
	{
		ToBusSelection();
		Assert.DoesNotContain("JGoogleDll.ShowInterstitialAd", Host.Log);
		// The 31-second wait after leaving is what lets the held-back interstitial through on the
		// next selection.
		Run("key Escape", "wait 31", "tap 1", "wait 1");
		Assert.Contains("JGoogleDll.ShowInterstitialAd", Host.Log);
	}

	[Fact]
	public void The_banner_shows_opens_its_store_link_and_hides_on_level_load()
	{
		Run("wait 0.2");
		Assert.Equal("parkinggameBanner.jpg", GameObject.Find("SmallBanner").GetComponent<GUITexture>().texture.name);
		Run("tap SmallBanner");
		Assert.Contains("OpenURL market://details?id=com.example.parkinggame", Host.Log);
		Run("wait 4.5");
		// The returned message, rather than a tap, shows the banner left view after the 4.5-second
		// wait.
		Assert.Equal("SmallBanner is not in view", Play.Run("tap SmallBanner"));
	}

	[Fact]
	public void The_banner_close_button_hides_it()
	{
		Run("wait 0.2", "tap SmallBannerClose", "wait 1");
		Assert.Equal("SmallBanner is not in view", Play.Run("tap SmallBanner"));
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("OpenURL"));
	}
}

public class AdFallbackTests : GameTest
{
	/// <summary>
	/// A folder under the temp path that these tests never create, so reading the ad file from it
	/// fails.
	/// </summary>
	public AdFallbackTests() : base(Path.Combine(Path.GetTempPath(), "no-such-www")) { }

	[Fact]
	public void A_failed_ad_file_falls_back_to_c_ad_and_adc_without_videos()
	{
		Run("wait 4.5", "tap Store", "wait 6", "key Escape", "wait 1", "tap Play", "wait 1");
		Assert.Equal(2, Count("Chartboost.Show"));
		Assert.DoesNotContain("AdColony.ShowVideoAd YOUR_ADCOLONY_ZONE_ID_1", Host.Log);
		Assert.DoesNotContain("JGoogleDll.ShowInterstitialAd", Host.Log);
		// Without the ad file no banner image arrives, so the texture stays null.
		Assert.Null(GameObject.Find("SmallBanner").GetComponent<GUITexture>().texture);
	}
}

public class AdUnknownNetworkTests : GameTest
{
	public AdUnknownNetworkTests() : base(Served()) { }

	static string Served()
	{
		string dir = Path.Combine(Path.GetTempPath(), "unknown-network-www", "games.example", "mobilegames", "datagames");
		Directory.CreateDirectory(dir);
		// Every screen names the network x, which matches none, with adc on and both spacings at 0
		// so nothing is held back for time.
		File.WriteAllText(Path.Combine(dir, "bussimulator.xml"), "<GameName><ads menu=\"x\" levelsel=\"x\" levelcom=\"x\" levelfail=\"x\" levelpas=\"x\" gamewin=\"x\" adc=\"true\" adtime=\"0\" adctime=\"0\" upgradepage=\"x\" storepage=\"x\" /></GameName>");
		return Path.Combine(Path.GetTempPath(), "unknown-network-www");
	}

	[Fact]
	public void An_unknown_network_name_falls_back_per_screen()
	{
		// With every name unknown, the menu falls back to one Chartboost show, level selection to
		// a Google interstitial and the store to an AdColony video.
		Run("wait 4.5");
		Assert.Equal(1, Count("Chartboost.Show"));
		Run("tap Play", "wait 1");
		Assert.Contains("JGoogleDll.ShowInterstitialAd", Host.Log);
		Run("key Escape", "wait 1", "tap Store", "wait 1");
		Assert.Contains("AdColony.ShowVideoAd YOUR_ADCOLONY_ZONE_ID_1", Host.Log);
	}
}
