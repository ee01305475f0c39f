/*
 * Checks the timed coin rewards and the store's video rewards: a fresh install starts with one
 * free loot and the bonus ready, each claim pays 10 coins and restarts its countdown, and a
 * finished video pays out for the store panel that is open.
 */
using UnityEngine;
using Xunit;

public class RewardTests : GameTest
{
	[Fact]
	public void Free_and_bonus_loot_come_on_a_fresh_install_and_pay_coins_with_a_toast()
	{
		ToMenu();
		Assert.Equal(1, PlayerPrefs.GetInt("NoOfFreeCoins"));
		Assert.Equal("READY", Text("BonusTimer"));
		Run("tap Store", "wait 1");
		Assert.Equal("FREE", Text("FreeCoinsPrice"));
		Run("tap FreeCoins", "wait 1");
		Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("10", Text("CoinsText"));
		Assert.Equal("Next Loot Will Be After \n15 MIN", Text("ToastText"));
		// The 15-minute countdown has just started, so it reads 14:5x; the 2-hour bonus likewise
		// reads 01:59:5x.
		Assert.StartsWith("14:5", Text("FreeCoinsTimer"));
		Run("tap ToastOK", "wait 1.5", "tap Bonus", "wait 1");
		Assert.Equal(20, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("Next Loot Will Be After \n2 HOURS", Text("ToastText"));
		Assert.StartsWith("01:59:5", Text("BonusTimer"));
		Run("tap ToastOK", "wait 1.5", "key Escape", "wait 1", "tap Play", "wait 1", "tap 1", "wait 1");
		Assert.Equal("20", Text("CoinsText"));
	}

	[Fact]
	public void Loot_is_capped_at_one_and_a_claim_pays_once()
	{
		ToMenu();
		Run("wait 5");
		Assert.Equal(1, PlayerPrefs.GetInt("NoOfFreeCoins"));
		// Five more seconds add no second loot, and a double tap pays 10 coins only once.
		Run("tap Store", "wait 1", "tap FreeCoins", "tap FreeCoins", "wait 2");
		Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("NoOfFreeCoins"));
	}

	[Fact]
	public void A_finished_video_pays_for_the_open_store_panel()
	{
		ToMenu();
		Run("tap Store", "wait 1", "tap Diamonds", "wait 1", "tap StoreGemsVideo");
		Assert.Equal(1, PlayerPrefs.GetInt("Gems"));
		Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("1", Text("GemsText"));
		Run("tap StoreGemsClose", "wait 1.5", "tap ArrowBack", "wait 2.5", "tap Coins", "wait 1", "tap StoreCoinsVideo");
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("100", Text("CoinsText"));
		Assert.Equal(1, PlayerPrefs.GetInt("Gems"));
		// Reporting an unfinished video leaves the coins at 100.
		AdColony.OnVideoFinished(false);
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
	}
}
