/*
 * Drives the bus-selection screen from a fresh install: each test seeds Coins or Gems in
 * PlayerPrefs, opens the screen, taps objects by name and then checks both the saved prefs and the
 * on-screen text. Each BusFront tap moves one bus along, so three taps reach bus 4, which is sold
 * for gems.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BusShopTests : GameTest
{
	[Fact]
	public void Bus_shop_shows_prices_upgrades_with_coins_and_buys_with_diamonds()
	{
		PlayerPrefs.SetInt("Coins", 250);
		PlayerPrefs.SetInt("Gems", 50);
		ToBusSelection();
		Assert.Equal("250", Text("CoinsText"));
		Assert.Equal("50", Text("GemsText"));
		// Starting prices are 200 for speed and 150 for damage; after one speed upgrade 250 - 200
		// leaves 50 coins and the speed price reads 400.
		Assert.Equal("200", Text("SpeedPrice"));
		Assert.Equal("150", Text("DamagePrice"));
		Run("tap UpgradeSpeed", "wait 0.5");
		Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("50", Text("CoinsText"));
		Assert.Equal("400", Text("SpeedPrice"));
		// One upgrade lights the first speed bar fully while the second keeps a green of 0.15.
		Assert.Equal(1f, GameObject.Find("SpeedBar0").GetComponent<SpriteRenderer>().color.g);
		Assert.Equal(0.15f, GameObject.Find("SpeedBar1").GetComponent<SpriteRenderer>().color.g);
		Assert.Equal("YOU HAVE SUCCESFULLY\nUPGRADE THE BUS", Text("ToastText"));
		Run("tap ToastOK", "wait 1.5", "tap BusFront", "tap BusFront", "tap BusFront", "wait 0.5");
		Assert.True(Shown("BuyBtn"));
		Assert.Equal("40", Text("BusPrice"));
		// Buying bus 4 takes 40 of the 50 gems, leaving 10, and stores IsBusLock4 as the string
		// "false".
		Run("tap BuyBtn", "wait 0.5");
		Assert.Equal(10, PlayerPrefs.GetInt("Gems"));
		Assert.Equal("false", PlayerPrefs.GetString("IsBusLock4"));
		Assert.True(Shown("PlayBtn"));
	}

	[Fact]
	public void Sharing_unlocks_bus_two_and_rating_unlocks_bus_three()
	{
		ToBusSelection();
		Run("tap BusFront", "wait 0.5");
		Assert.True(Shown("ShareBtn"));
		Run("tap ShareBtn", "wait 0.5");
		Assert.Contains("JFacebook.PostMsgForBus", Host.Log);
		Assert.Equal("false", PlayerPrefs.GetString("IsBusLock2"));
		Assert.True(Shown("PlayBtn"));
		// The rating reward is delayed: 4.5 seconds after RateBtn the IsBusLock3 key is still
		// empty, and a second later it reads "false"; no gems are paid.
		Run("tap ToastOK", "wait 1.5", "tap BusFront", "wait 0.5", "tap RateBtn", "wait 4.5");
		Assert.Contains(Host.Log, l => l.StartsWith("OpenURL market://details?id="));
		Assert.Equal("", PlayerPrefs.GetString("IsBusLock3"));
		Run("wait 1");
		Assert.Equal("false", PlayerPrefs.GetString("IsBusLock3"));
		Assert.Contains("JGameServices.UnlockForRating", Host.Log);
		Assert.True(Shown("PlayBtn"));
		Assert.Equal(0, PlayerPrefs.GetInt("Gems"));
		Assert.Equal("0", Text("GemsText"));
	}

	[Fact]
	public void Not_enough_coins_or_diamonds_shows_the_cost_and_the_balance()
	{
		PlayerPrefs.SetInt("Coins", 120);
		ToBusSelection();
		Run("tap UpgradeDamage", "wait 0.5");
		Assert.Equal("NOT ENOUGH COINS", Text("NETitle"));
		// 120 coins cannot cover the 150 damage price, so NEPrice and NEAvail show both figures
		// and Coins is left unchanged.
		Assert.Equal(": 150", Text("NEPrice"));
		Assert.Equal(": 120", Text("NEAvail"));
		Assert.Equal(120, PlayerPrefs.GetInt("Coins"));
		Run("tap NotEnoughOK", "wait 1.5", "tap BusFront", "tap BusFront", "tap BusFront", "wait 0.5", "tap BuyBtn", "wait 0.5");
		Assert.Equal("NOT ENOUGH DIAMOND", Text("NETitle"));
		Assert.Equal(": 40", Text("NEPrice"));
		Assert.Equal(": 0", Text("NEAvail"));
		Assert.Equal("", PlayerPrefs.GetString("IsBusLock4"));
	}

	[Fact]
	public void A_locked_bus_refuses_speed_and_damage_upgrades()
	{
		PlayerPrefs.SetInt("Coins", 1000);
		ToBusSelection();
		Run("tap BusFront", "tap BusFront", "tap BusFront", "wait 0.5", "tap UpgradeDamage", "wait 0.5");
		Assert.Equal("UNLOCK BUS TO\n UPGRADE", Text("CUText"));
		Assert.Equal("40", Text("CUCost"));
		Run("tap CannotUpgradeOK", "wait 1.5");
		Assert.Null(Object.FindObjectOfType<CannotUpgradePanel>());
		Run("tap UpgradeSpeed", "tap UpgradeSpeed", "wait 0.5");
		// Two quick taps on a locked bus still leave a single CannotUpgradePanel open.
		Assert.Single(Object.FindObjectsOfType<CannotUpgradePanel>());
		Assert.Equal(1000, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("Bus4DamageUp") + PlayerPrefs.GetInt("Bus4SpeedUp"));
	}

	[Fact]
	public void After_two_upgrades_the_price_reads_MAXED_and_the_button_is_gone()
	{
		PlayerPrefs.SetInt("Coins", 400);
		ToBusSelection();
		Run("tap UpgradeDamage", "wait 0.5", "tap ToastOK", "wait 1.5");
		// Damage costs 150 and then 250, so 400 coins pay for exactly two upgrades and end at 0.
		Assert.Equal("250", Text("DamagePrice"));
		Run("tap UpgradeDamage", "wait 0.5");
		Assert.Equal("MAXED", Text("DamagePrice"));
		// GameObject.Find returns only active objects, so null means the maxed upgrade button is
		// removed or deactivated.
		Assert.Null(GameObject.Find("UpgradeDamage"));
		Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
	}
}
