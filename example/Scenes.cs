/*
 * Builds each scene from code when the game loads it. Register pairs the four scene names with
 * builder methods, and every builder first makes its own tagged main camera, then the objects and
 * script fields that scene's scripts read. Small helpers make the pieces: Obj places an object
 * relative to an optional parent, Page adds a sliding JUIAnimation that starts hidden, Button and
 * Tappable add a tap box and the JButton message, and Text adds a TextMesh. Popups, the coin, the
 * pause page and the bus go through Host.Template before being stored in the scripts' fields.
 * Positions are world units, except the splash banner's, which GUITexture reads as screen
 * fractions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's four scenes, built in code with only the objects and fields its scripts read. Art is
/// left blank. World units: the main camera sees x -8.9..8.9 and y -5..5; a page slides in from 12
/// units above its place.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("Splash", Splash);
		Host.RegisterScene("Menu", Menu);
		// The level builder is registered under the name Loading, so loading that scene builds the
		// bus, the stops and the levels.
		Host.RegisterScene("Loading", Level);
		Host.RegisterScene("LevelCompleted", Completed);
	}

	static void Splash()
	{
		MainCamera();
		GameObject splash = Obj("Splash");
		// The splash loader's bg is a GUITexture on the same object; with no texture set, Play's
		// look command leaves it out.
		splash.AddComponent<SplashLoader>().bg = splash.AddComponent<GUITexture>();
		GameObject ads = Obj("AdController");
		ads.AddComponent<JAdController>();
		ads.AddComponent<JAdColony>();
		ads.AddComponent<JGoogleDll>();
		ads.AddComponent<JGoogleAnalytics>();
		ads.AddComponent<ChartboostExample>();
		ads.AddComponent<JGplusCaller>();
		ads.AddComponent<JNotificationNative>();
		GameObject services = Obj("GameServices");
		services.AddComponent<JGameServices>();
		services.AddComponent<JFacebook>();
		services.AddComponent<MoreGameAction>();
		// The cross-promotion banner sits in viewport space, its close button at its top right.
		GameObject banner = Obj("SmallAds", 0.78f, 0.44f);
		SmallAdsHandler small = banner.AddComponent<SmallAdsHandler>();
		small.packageId = "com.example.busgame";
		small.smallBannerTexture = Obj("SmallBanner", 0, 0, 0, banner);
		small.smallBannerTexture.AddComponent<GUITexture>();
		// The close button's local offset (0.18, 0.28) adds to the banner's (0.78, 0.44), putting
		// it at 96% of the screen width and 72% of its height, because GUITexture.GetScreenRect
		// multiplies world position by the screen size.
		GameObject close = Obj("SmallBannerClose", 0.18f, 0.28f, 0, banner);
		small.closeGui = close.AddComponent<GUITexture>();
		// Only the banner image is active at first.
		close.SetActive(false);
	}

	static void Menu()
	{
		Camera cam = MainCamera();
		GameObject root = Obj("UIROOT");
		UIROOT ui = root.AddComponent<UIROOT>();
		root.AddComponent<ButtonEventCaller>().cam = cam;
		ui.bgmusic = root.AddComponent<AudioSource>();
		// One toast template serves the free coins, the bonus and the bus detail, which all get
		// this same object.
		GameObject toast = ui.toastPanelPref = Toast();

		GameObject menu = ui.MenuObj = Page("MenuPage", 0, 0);
		// Menu buttons stand one unit apart in y while each tap box is 0.8 high, leaving a 0.2
		// gap, so a tap at one button's centre meets only that button's box.
		Button("Play", menu, -5, 3, "TweenSelectioObj");
		Button("Settings", menu, -5, 2, "TweenSetting");
		GameObject store = Button("Store", menu, -5, 1, "TweenStore");
		// The badge is a child of the Store button, so (0.8, 0.3) is relative to that button; it
		// starts hidden and FreeLoot also gets it as msgObj.
		ui.freeMsgOBjShop = Obj("FreeBadge", 0.8f, 0.3f, 0, store);
		ui.freeMsgOBjShop.SetActive(false);
		Button("SignIn", menu, -5, 0, "SignIn");
		Button("Achievements", menu, -5, -1, "ShowAch");
		Button("Leaderboard", menu, -5, -2, "ShowLead");
		Button("MoreGames", menu, -5, -3, "MoreApp");
		// Two parts that do not slide: a backdrop that fades and a title that its Animator plays.
		GameObject backdrop = Obj("MenuBackdrop", 0, 0, 1, menu);
		// Alpha starts at 0 so the FadeIn pair fades it up: JUIAnimation.Fade moves alpha linearly
		// over time 0.5, reaching 0.5 after 0.25 seconds.
		backdrop.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		backdrop.AddComponent<JUIAnimation>().animationType = JUIAnimation.AnimationType.FadeIn;
		GameObject title = Obj("MenuTitle", 0, 3.5f, 0, menu);
		title.AddComponent<Animator>();
		// animatorIn sets the Animator's Index to 1; nav-bar calls made on the page leave this
		// part alone because it answers only its own pair.
		title.AddComponent<JUIAnimation>().animationType = JUIAnimation.AnimationType.animatorIn;

		GameObject settings = ui.settinObj = Page("SettingsPage", 0, 0);
		Button("Music", settings, -2, 1, "Music");
		Button("Sound", settings, -2, 0, "Sound");
		Button("Privacy", settings, -2, -1, "OpenPrivacy");
		Button("Site", settings, -2, -2, "OpenSite");

		GameObject shop = ui.storeObj = Page("StorePage", 0, 0);
		ui.shopObj1 = Obj("Shop1", 0, 0, 0, shop);
		// Shop2 starts 25.64 units right of Shop1, beyond the camera's x range of about ±8.9, so
		// only the first shop page's buttons are in view when the store shows.
		ui.shopObj2 = Obj("Shop2", 25.64f, 0, 0, shop);
		Button("Diamonds", ui.shopObj1, 0, 1, "OpenStoreDiamond");
		Button("Coins", ui.shopObj2, 0, 1, "OpenStoreCoins");
		ui.arrowBack = Button("ArrowBack", shop, -7, 0, "ShopBack");
		ui.arrowBack.AddComponent<Animator>();
		ui.arrowfront = Button("ArrowFront", shop, 7, 0, "ShopFront");
		ui.arrowfront.AddComponent<Animator>();
		// The store panels' video buttons send ShowAd to whatever object this name lookup returns,
		// the AdController built by the splash scene.
		GameObject adController = GameObject.Find("AdController");
		ui.storePanelDPref = StorePanel("StoreGems", adController);
		ui.storePanelCPref = StorePanel("StoreCoins", adController);
		GameObject coin = Obj("CoinAnim");
		coin.AddComponent<SpriteRenderer>();
		Host.Template(coin);

		// Free coins every 15 minutes on the first shop page; their badge is on the menu's Store button.
		GameObject free = Obj("FreeCoins", 0, -2, 0, ui.shopObj1);
		// The free-coins object is its own button: a tap sends ClaimFreeLoot to itself, where
		// FreeLoot sits.
		Tappable(free, "ClaimFreeLoot", free);
		FreeLoot freeLoot = free.AddComponent<FreeLoot>();
		freeLoot.animateObj = free.AddComponent<Animator>();
		freeLoot.priceMesh = Text("FreeCoinsPrice", free, 0, 0.6f);
		freeLoot.textPrice = "FREE";
		freeLoot.prefString = "NoOfFreeCoins";
		freeLoot.msgObj = ui.freeMsgOBjShop;
		freeLoot.CoinsAnimationPref = coin;
		freeLoot.timeBetweenLoadCoins = 0.1f;
		freeLoot.toastPanelPref = toast;
		freeLoot.prefPriceToSave = "Coins";
		freeLoot.toastAdditionString = "MIN";
		Timer(free, "FreeCoinsTime", 0, 15);

		// A bonus every 2 hours; its panel slides in when the bonus is there.
		GameObject bonusPanel = ui.exitBonusPanel = Page("BonusPanel", 2, -3.5f);
		Button("CloseBonus", bonusPanel, 2.5f, 0, "ExitBonusPanel");
		GameObject bonus = Obj("Bonus", 0, 0, 0, bonusPanel);
		Tappable(bonus, "ClaimFreeLoot", bonus);
		BonusLoot bonusLoot = bonus.AddComponent<BonusLoot>();
		bonusLoot.animateObj = bonus.AddComponent<Animator>();
		bonusLoot.priceMesh = Text("BonusPrice", bonus, 0, 0.6f);
		bonusLoot.textPrice = "BONUS";
		bonusLoot.prefString = "NoOfBonus";
		bonusLoot.nextLootTime = 2;
		bonusLoot.timeBetweenLoadCoins = 0.1f;
		bonusLoot.toastPanelPref = toast;
		bonusLoot.prefPriceToSave = "Coins";
		bonusLoot.toastAdditionString = "HOURS";
		Timer(bonus, "BonusTime", 2, 0);

		// The wallet page rests at y 4.3, the top strip of the view, and slides in from y 16.3.
		GameObject currency = ui.currencyObj = Page("CurrencyPage", 0, 4.3f);
		CurrencyPanel wallet = currency.AddComponent<CurrencyPanel>();
		wallet.coinsText = Text("CoinsText", currency, 2, 0);
		wallet.gemsText = Text("GemsText", currency, 5, 0);

		GameObject selection = ui.selectionObj = Page("SelectionPage", 0, 0);
		ui.ScrollRect = Obj("LevelScroll", 0, 0, 0, selection);
		ui.ScrollRect.AddComponent<ScrollRect>();
		// Level buttons carry no method, only the LevelBtn tag and their number as name.
		Button("1", ui.ScrollRect, -2, 0, null).tag = "LevelBtn";
		Button("2", ui.ScrollRect, 2, 0, null).tag = "LevelBtn";

		GameObject buses = ui.busselectionObj = Page("BusSelectionPage", 0, 0);
		BusDetail detail = ui.busDetailObj = buses.AddComponent<BusDetail>();
		detail.speedPricetext = Text("SpeedPrice", buses, -3, -1);
		detail.damagePricetext = Text("DamagePrice", buses, 3, -1);
		detail.busPriceText = Text("BusPrice", buses, 0, -3);
		detail.speedBars = Bars("SpeedBar", buses, -3);
		detail.damageBars = Bars("DamageBar", buses, 3);
		// The upgrade and buy buttons message the bus page, where BusDetail sits; the play, share
		// and rate buttons have no target and message their own objects. All four of play, buy,
		// share and rate share the spot (0, -4).
		detail.speedUpgradeBtn = Button("UpgradeSpeed", buses, -3, -2, "UpgradeSpeed", buses);
		detail.damageUpgradeBtn = Button("UpgradeDamage", buses, 3, -2, "UpgradeDamage", buses);
		detail.PlayBtn = Button("PlayBtn", buses, 0, -4, "PlayGame");
		detail.buyBtn = Button("BuyBtn", buses, 0, -4, "PurchaseBus", buses);
		detail.shareBtn = Button("ShareBtn", buses, 0, -4, "ShareToUnlock");
		detail.rateBtn = Button("RateBtn", buses, 0, -4, "RateToUnlock");
		detail.toastPanelPref = toast;
		detail.toastPanelNEPref = NotEnough();
		detail.toastPanelCPPref = CannotUpgrade();
		ui.busArrowBack = Button("BusBack", buses, -7, 0, "BusShopBack");
		ui.busArrowFront = Button("BusFront", buses, 7, 0, "BusShopFront");
		// The bus camera glides between the buses, far from the pages.
		ui.busselectionCam = Obj("BusCamera", 0, 0, -10);
		ui.busselectionCam.AddComponent<Camera>();
		ui.busselectionCam.SetActive(false);
		// BusPoint i sits at x 100 + 10·i, from 100 to 190, at z -10, all far outside the menu
		// camera's view.
		ui.busPoints = Enumerable.Range(0, 10).Select(i => Obj("BusPoint" + i, 100 + 10 * i, 0, -10)).ToArray();
	}

	static void Level()
	{
		Camera cam = MainCamera();
		GameObject manager = Obj("GameManager");
		GameManger game = manager.AddComponent<GameManger>();
		manager.AddComponent<ButtonEventCaller>().cam = cam;
		game.fadeObj = Obj("Fade");
		game.fadeObj.AddComponent<FadeCanvasObj>();
		// The gain-point panel is a page at z -1 shown at (0, 2) and hidden at (0, 14).
		GameObject gain = Page("GainPoint", 0, 2, -1);
		gain.AddComponent<GainPointPanel>().xpText = Text("GainPointText", gain, 0, 0);
		game.prefGainPoint = Host.Template(gain);
		// The pause page is a plain object, not a Page, so it has no slide of its own; its Resume
		// button sends ShowPausePage to the manager, as the pause button does.
		GameObject pause = Obj("PausePage", 0, 0, -1);
		pause.AddComponent<PausePage>();
		Button("Resume", pause, 0, 1, "ShowPausePage", manager);
		Button("Retry", pause, 0, 0, "RetryLevel");
		Button("Home", pause, 0, -1, "Home");
		game.prefPausePage = Host.Template(pause);
		// With a null parent the pause button sits at world (-8, 4.5), inside the top-left corner
		// of the ±8.9 by ±5 view.
		game.pauseBtn = Button("PauseBtn", null, -8, 4.5f, "ShowPausePage", manager);
		game.pauseBtn.AddComponent<Image>();
		GameObject xp = Obj("XPLabel", 6, 4.5f);
		xp.AddComponent<Text>();
		xp.AddComponent<XPPoints>();

		// The player's bus: VehicleMenu spawns vehicle 7, and each bus number has its paint.
		GameObject bus = Obj("PlayerBus");
		// The box is 8 long in x and 2 in y and z; the PassengerHandler on the same object is what
		// OnTriggerPoint checks for, so this collider counts as the player's bus.
		bus.AddComponent<BoxCollider>().size = new Vector3(8, 2, 2);
		bus.AddComponent<PassengerHandler>().passengers = new[] { Hidden(Obj("BusPassenger1", 1, 0, 0, bus)), Hidden(Obj("BusPassenger2", -1, 0, 0, bus)) };
		BusAvatar avatar = bus.AddComponent<BusAvatar>();
		avatar.bodyMesh = Obj("BusBody", 0, 0, 0, bus).AddComponent<MeshRenderer>();
		avatar.bodyMesh.materials = new[] { new Material() };
		// Ten paints, Bus0 to Bus9, each with a 1×1 texture of the same name.
		avatar.mat = Enumerable.Range(0, 10).Select(i => new Material { name = "Bus" + i, mainTexture = new Texture2D(1, 1) { name = "Bus" + i } }).ToArray();
		VehicleMenu vehicles = Obj("VehicleMenu").AddComponent<VehicleMenu>();
		vehicles.vehicles = new GameObject[8];
		vehicles.vehicles[7] = Host.Template(bus);
		// The spawn point shares world z 30 with the stops, so a spawned bus lies on the same line
		// as the stop triggers.
		vehicles.spawnPoint = Obj("SpawnPoint", 0, 0, 30).transform;

		// Level n is levelObj[n]; its stops lie 30 units apart along x.
		game.levelObj = new[] { null, LevelObj("Level1", 50, 100), LevelObj("Level2", 80) };
		GameObject music = Obj("BusStopMusic");
		music.AddComponent<AudioSource>();
		Host.Resource("BusStopMusic", music);

		GameObject car = Obj("AICar", 0, 0, 100);
		car.AddComponent<NavMeshAgent>().speed = 10;
		// The four waypoints form a 20 by 20 square in the x-z plane at z 100 to 120, away from
		// the stops' line at z 30; at speed 10 a 20-unit side takes 2 seconds, 60 frames of 1/30
		// s.
		car.AddComponent<AICarMe>().pointsToLoop = new[] { Obj("Waypoint1", 0, 0, 100), Obj("Waypoint2", 20, 0, 100), Obj("Waypoint3", 20, 0, 120), Obj("Waypoint4", 0, 0, 120) };
	}

	static void Completed()
	{
		Camera cam = MainCamera();
		GameObject done = Obj("LevelCompleted");
		done.AddComponent<ButtonEventCaller>().cam = cam;
		Text("CompletedText", done, 0, 2, "LEVEL COMPLETED");
		Button("Home", done, 0, -1, "Home");
		WhatsUpShare share = done.AddComponent<WhatsUpShare>();
		share.getTexture = Obj("ShareText").AddComponent<GUIText>();
		share.screenTexture = new Texture2D(4, 4) { name = "Screen" };
	}

	/// <summary>
	/// Stop i+1 sits at x 30·(i+1), z 30 and gets stopXp[i]. Level1 (50, 100) has Stop1 at x 30
	/// worth 50 and Stop2 at x 60 worth 100; Level2 has one stop at x 30 worth 80.
	/// </summary>
	static GameObject LevelObj(string name, params int[] stopXp)
	{
		GameObject level = Obj(name);
		for (int i = 0; i < stopXp.Length; i++)
		{
			GameObject g = Obj("Stop" + (i + 1), 30 * (i + 1), 0, 30, level);
			BusStopHandler stop = g.AddComponent<BusStopHandler>();
			stop.xpVal = stopXp[i];
			stop.frontTrigger = TriggerPoint(g, "Front", 2);
			stop.backtrigger = TriggerPoint(g, "Back", -2);
			// Both stop cameras start hidden, 5 up and 10 back from their stop.
			stop.stopCam = Hidden(Obj(g.name + "Cam", 0, 5, -10, g)).AddComponent<Camera>();
			stop.StopCam2 = Hidden(Obj(g.name + "Cam2", 5, 5, -10, g));
			stop.passengers = new[] { Obj(g.name + "Passenger", 0, 0, 3, g) };
			stop.enableObj = new GameObject[0];
			stop.disableObj = new GameObject[0];
		}
		return Hidden(level);
	}

	/// <summary>
	/// Trigger boxes are 1 wide and sit 2 units either side of the stop. With the bus centred on
	/// the stop each x gap is 2 against a reach of (8 + 1) / 2 = 4.5, so both overlap at once; at
	/// the spawn point, 30 units short of Stop1, neither does.
	/// </summary>
	static OnTriggerPoint TriggerPoint(GameObject stop, string name, float x)
	{
		GameObject g = Obj(stop.name + name, x, 0, 0, stop);
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(1, 2, 2);
		return g.AddComponent<OnTriggerPoint>();
	}

	static GameObject Toast()
	{
		// Popups are pages at z -1, nearer the camera than pages at z 0.
		GameObject g = Page("ToastPanel", 0, 0, -1);
		ToostPanel panel = g.AddComponent<ToostPanel>();
		panel.messageTxt = panel.stockMsg = Text("ToastText", g, 0, 1, "LEVEL LOCKED");
		Button("ToastOK", g, 0, -1, "OKAmazingEvent", g);
		return Host.Template(g);
	}

	static GameObject NotEnough()
	{
		// SetMessage fills these four texts; the OK button sends ExitPanel to the panel, which
		// slides its parts out and destroys it after 1.25 seconds.
		GameObject g = Page("NotEnoughPanel", 0, 0, -1);
		NotEnoughtPanel panel = g.AddComponent<NotEnoughtPanel>();
		panel.titleTxt = Text("NETitle", g, 0, 2);
		panel.messageTxt = Text("NEMessage", g, -1, 1);
		panel.priceTxt = Text("NEPrice", g, 1, 1);
		panel.availTxt = Text("NEAvail", g, 1, 0);
		Button("NotEnoughOK", g, 0, -1, "ExitPanel", g);
		return Host.Template(g);
	}

	static GameObject CannotUpgrade()
	{
		GameObject g = Page("CannotUpgradePanel", 0, 0, -1);
		CannotUpgradePanel panel = g.AddComponent<CannotUpgradePanel>();
		panel.messageTxt = panel.stockMsg = Text("CUText", g, 0, 1);
		panel.busCostTxt = Text("CUCost", g, 0, 0);
		Button("CannotUpgradeOK", g, -1, -1, "OKAmazingEvent", g);
		// At x -1 and 1 the two boxes span -1.8..-0.2 and 0.2..1.8, so they do not touch.
		Button("CannotUpgradeUnlock", g, 1, -1, "UnlockBus", g);
		return Host.Template(g);
	}

	static GameObject StorePanel(string name, GameObject adController)
	{
		GameObject g = Page(name, 0, 0, -1);
		g.AddComponent<GemsStorePanel>();
		Button(name + "Video", g, -1, -1, "ShowAd", adController);
		Button(name + "Close", g, 1, -1, "ExitPanel", g);
		return Host.Template(g);
	}

	/// <summary>
	/// One pref name fills prefString, dicKeyType and the single entry of keys; hours and minutes
	/// set the wait, 0 h 15 min for free coins and 2 h 0 min for the bonus.
	/// </summary>
	static void Timer(GameObject g, string pref, int hours, int minutes)
	{
		SubTimer timer = g.AddComponent<SubTimer>();
		// One TextMesh serves as both timeText and strockTimeTxt, below the loot's price text at y
		// 0.6.
		timer.timeText = timer.strockTimeTxt = Text(g.name + "Timer", g, 0, -0.6f);
		timer.prefString = timer.dicKeyType = pref;
		timer.keys = new[] { pref };
		timer.text = "{0}";
		timer.emptyText = "READY";
		timer.updateDelay = 1;
		timer.hoursToGo = hours;
		timer.minuteToGo = minutes;
	}

	/// <summary>
	/// Three sprites 0.5 apart, centred on x and 0.4 below the page: SpeedBar at -3 gives -3.5, -3
	/// and -2.5.
	/// </summary>
	static SpriteRenderer[] Bars(string name, GameObject parent, float x) =>
		Enumerable.Range(0, 3).Select(i => Obj(name + i, x - 0.5f + 0.5f * i, -0.4f, 0, parent).AddComponent<SpriteRenderer>()).ToArray();

	static Camera MainCamera()
	{
		// Every scene's camera sits at z -10 with the MainCamera tag, which Camera.main looks for.
		GameObject g = Obj("Main Camera", 0, 0, -10);
		g.tag = "MainCamera";
		return g.AddComponent<Camera>();
	}

	/// <summary>A nav-bar page, hidden 12 units above the place where it shows.</summary>
	static GameObject Page(string name, float x, float y, float z = 0)
	{
		// Pages have no parent, so the local position Obj sets is also the world position that
		// both stored places and the slide use: NotEnoughPanel at (0, 0, -1) starts at (0, 12,
		// -1).
		GameObject g = Obj(name, x, y + 12, z);
		// The part keeps the default EnterNavBar type, so the page answers the nav-bar entry and
		// exit calls.
		JUIAnimation part = g.AddComponent<JUIAnimation>();
		part.shownPosition = new Vector3(x, y, z);
		part.hiddenPosition = g.transform.position;
		return g;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, string method, GameObject target = null)
	{
		GameObject g = Obj(name, x, y, 0, parent);
		Tappable(g, method, target);
		return g;
	}

	static void Tappable(GameObject g, string method, GameObject target)
	{
		// BoxCollider2D.Contains halves the size, so the box reaches 0.8 left and right and 0.4 up
		// and down from the object's position.
		g.AddComponent<BoxCollider2D>().size = new Vector2(1.6f, 0.8f);
		JButton button = g.AddComponent<JButton>();
		button.MethodToCall = method;
		// A null target leaves messageToOther empty, which sends the method to this same object.
		button.messageToOther = target;
	}

	static TextMesh Text(string name, GameObject parent, float x, float y, string text = "")
	{
		// Play's look command skips empty TextMeshes, so a label with no starting text shows only
		// once a script writes it.
		TextMesh mesh = Obj(name, x, y, 0, parent).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static GameObject Hidden(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		var g = new GameObject(name);
		// Parents first and then sets localPosition, so x, y and z are offsets from the parent, or
		// world coordinates when there is none.
		if (parent)
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}
}
