/*
 * Runs the main menu's page flow. Start opens the menu or the level selection, the Tween methods
 * animate one page in and another out through its JUIAnimation children, and the Escape key steps
 * back in BackToPrevious according to the name in currentPage. Each page opened by a tap raises
 * pagesOpened, so the delayed page write in setCurrentPageWithDelay happens only if no page was
 * opened while it waited. On the bus page busShopIndex moves between 1 and 9; each move sends the
 * bus camera to the matching busPoints entry and passes the index to busDetailObj. Ads, analytics
 * and game services are looked up with FindObjectOfType at each call and skipped when absent.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIROOT : MonoBehaviour
{
	public GameObject MenuObj;

	public GameObject settinObj;

	public GameObject storeObj;

	public GameObject selectionObj;

	public GameObject currencyObj;

	public GameObject busselectionCam;

	public GameObject busselectionObj;

	private JGoogleAnalytics jGoogleAnalytics;

	/// <summary>
	/// Static, so it keeps its value across scene loads. Together with isShowed it lets the big ad
	/// show at most once, on a level selection opening after the first.
	/// </summary>
	public static int countNo;

	/// <summary>
	/// Holds Menu, Settting, Store, Selection or BusSelection, spelled exactly as the case labels
	/// in BackToPrevious, so a name changed in one place has to change in both.
	/// </summary>
	private string currentPage;

	/// <summary>
	/// Counts the pages opened by a tap, so that a delayed step back does not overwrite a page
	/// opened while it waits.
	/// </summary>
	private int pagesOpened;

	public AudioSource bgmusic;

	public GameObject storePanelDPref;

	private GameObject storePanelD;

	public GameObject storePanelCPref;

	private GameObject storePanelC;

	public GameObject ScrollRect;

	public static bool isShowed;

	public GameObject busArrowBack;

	public GameObject busArrowFront;

	public GameObject shopObj1;

	public GameObject shopObj2;

	public GameObject arrowBack;

	public GameObject arrowfront;

	/// <summary>
	/// 0 or 1, picking which of the two shop halves faces the camera.
	/// </summary>
	private int shopIndex;

	/// <summary>
	/// Stays between 1 and 9 on the bus page and indexes busPoints directly, so busPoints needs at
	/// least ten entries.
	/// </summary>
	private int busShopIndex;

	public GameObject[] busPoints;

	public BusDetail busDetailObj;

	public GameObject exitBonusPanel;

	public GameObject toastPanelPref;

	private GameObject toastPanel;

	public GameObject freeMsgOBjShop;

	/// <summary>
	/// The Music pref is applied first. A ComeFrom value of COM opens level selection straight
	/// away; any other value opens the menu.
	/// </summary>
	private void Start()
	{
		OFFMusic();
		HideGplus();
		if (PlayerPrefs.GetString("ComeFrom") == "COM")
		{
			TweenSelectioObj();
		}
		else
		{
			TweenMenu();
		}
	}

	private void SignIn()
	{
		if (FindObjectOfType<JGameServices>())
		{
			FindObjectOfType<JGameServices>().SignIn();
		}
	}

	private void ShowAch()
	{
		if (FindObjectOfType<JGameServices>())
		{
			FindObjectOfType<JGameServices>().showAchievementsUI();
		}
	}

	private void ShowLead()
	{
		if (FindObjectOfType<JGameServices>())
		{
			FindObjectOfType<JGameServices>().showLeaderBoard();
		}
	}

	private void ShowBanner()
	{
		if (FindObjectOfType<JAdController>())
		{
			FindObjectOfType<JAdController>().ShowBanner();
		}
	}

	private void HideBanner()
	{
		if (FindObjectOfType<JAdController>())
		{
			FindObjectOfType<JAdController>().HideBanner();
		}
	}

	/// <summary>
	/// The found instance is cached in jGoogleAnalytics, and Unity's bool check on it skips an
	/// instance that has been destroyed.
	/// </summary>
	private void SendDataToGoogle()
	{
		if (FindObjectOfType<JGoogleAnalytics>())
		{
			jGoogleAnalytics = FindObjectOfType<JGoogleAnalytics>();
		}
		if (jGoogleAnalytics)
		{
			jGoogleAnalytics.SendView("Menu");
			jGoogleAnalytics.SetKey("SCREEN", "Menu");
			jGoogleAnalytics.SendEvent("Level", PlayerPrefs.GetInt("Level").ToString(), "At MENU");
		}
	}

	/// <summary>
	/// Waits a random time in [xval, yval] seconds before asking for the ad. With (0, 0.45) the ad
	/// comes at most 0.45 s after the page change starts.
	/// </summary>
	private IEnumerator ShowAd(string at, float xval, float yval)
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(xval, yval));
		if (FindObjectOfType<JAdController>())
		{
			FindObjectOfType<JAdController>().ShowAd(at);
		}
	}

	private void ShowCBigAds()
	{
		if (GameObject.Find("AdController"))
		{
			GameObject.Find("AdController").SendMessage("ShowCBigAds");
		}
	}

	/// <summary>
	/// The music source is enabled only when the Music pref is exactly On; any other value disables
	/// it.
	/// </summary>
	public void OFFMusic()
	{
		if (PlayerPrefs.GetString("Music") == "On")
		{
			bgmusic.enabled = true;
		}
		else
		{
			bgmusic.enabled = false;
		}
	}

	public void OffSound()
	{
	}

	private void ShowMoreGame()
	{
		if (FindObjectOfType<JAdController>())
		{
			FindObjectOfType<JAdController>().OpenMoreGame();
		}
	}

	private void MoreApp()
	{
		ShowMoreGame();
	}

	private void RateToUnlock()
	{
		Application.OpenURL("market://details?id=com.galrotor.bussimulator");
		StartCoroutine(UnlockByRate());
	}

	/// <summary>
	/// Five seconds after the store link opens, it unlocks the third bus and reports the rating to
	/// game services if they are present.
	/// </summary>
	private IEnumerator UnlockByRate()
	{
		yield return new WaitForSeconds(5f);
		if (FindObjectOfType<BusDetail>())
		{
			FindObjectOfType<BusDetail>().UnlockThirdBus();
		}
		if (FindObjectOfType<JGameServices>())
		{
			FindObjectOfType<JGameServices>().UnlockForRating();
		}
	}

	private void ShareToUnlock()
	{
		if (FindObjectOfType<JFacebook>())
		{
			FindObjectOfType<JFacebook>().PostMsgForBus();
		}
	}

	/// <summary>
	/// ShareToUnlock itself unlocks nothing; the second bus is unlocked only when this method is
	/// called.
	/// </summary>
	public void OnCallBackBusUnlock()
	{
		if (FindObjectOfType<BusDetail>())
		{
			FindObjectOfType<BusDetail>().UnlockSecondBus();
		}
	}

	/// <summary>
	/// Closes only the first open popup it finds, in the order toast, gems store, cannot-upgrade,
	/// not-enough, message, and then returns. Only when no popup is open does it step back one
	/// page.
	/// </summary>
	private void BackToPrevious()
	{
		if (FindObjectOfType<ToostPanel>())
		{
			FindObjectOfType<ToostPanel>().ExitPanel();
			return;
		}
		if (FindObjectOfType<GemsStorePanel>())
		{
			FindObjectOfType<GemsStorePanel>().ExitPanel();
			return;
		}
		if (FindObjectOfType<CannotUpgradePanel>())
		{
			FindObjectOfType<CannotUpgradePanel>().ExitPanel();
			return;
		}
		if (FindObjectOfType<NotEnoughtPanel>())
		{
			FindObjectOfType<NotEnoughtPanel>().ExitPanel();
			return;
		}
		if (FindObjectOfType<MessagePanel>())
		{
			FindObjectOfType<MessagePanel>().ExitPanel();
			return;
		}
		switch (currentPage)
		{
		// On the menu, back brings up the exit page and does not change the page.
		case "Menu":
			CheckFreeShop();
			HideBanner();
			ShowExitPage();
			break;
		case "Settting":
			TweenPage(MenuObj);
			DeTweenPage(settinObj);
			// currentPage changes only after the 0.25 s delay, so an Escape pressed during that
			// delay is still handled as Settting.
			StartCoroutine(setCurrentPageWithDelay("Menu"));
			StartCoroutine(ShowAd("menu", 0f, 0.45f));
			HideBanner();
			break;
		case "Store":
			// Puts the shop halves back at the first position without the arrow animation before
			// leaving.
			shopIndex = 0;
			CheckIndex();
			TweenPage(MenuObj);
			DeTweenPage(storeObj);
			DeTweenPage(currencyObj);
			CheckFreeShop();
			StartCoroutine(setCurrentPageWithDelay("Menu"));
			StartCoroutine(ShowAd("menu", 0f, 0.45f));
			HideBanner();
			break;
		case "Selection":
			Debug.Log("its Selection");
			// Horizontal scrolling stays off while the selection page is hidden; TweenSelectioObj
			// turns it on again.
			ScrollRect.GetComponent<UnityEngine.UI.ScrollRect>().horizontal = false;
			TweenPage(MenuObj);
			DeTweenPage(selectionObj);
			StartCoroutine(setCurrentPageWithDelay("Menu"));
			StartCoroutine(ShowAd("menu", 0f, 0.45f));
			HideBanner();
			break;
		case "BusSelection":
			Debug.Log("its BusSelection");
			DeTweenPage(currencyObj);
			TweenPage(selectionObj);
			DeTweenPage(busselectionObj);
			FindObjectOfType<BusDetail>().DisableButtons();
			// The bus camera turns off 0.85 s later, so it stays visible while the page animates
			// out.
			StartCoroutine(DisableAndEnableBusCam(false, 0.85f));
			ScrollRect.GetComponent<UnityEngine.UI.ScrollRect>().horizontal = true;
			StartCoroutine(setCurrentPageWithDelay("Selection"));
			StartCoroutine(ShowAd("levelsel", 0f, 0.45f));
			HideBanner();
			break;
		}
		// None of these popups existed when the method began, so these checks act only on a popup
		// that appeared during the page step.
		if (FindObjectOfType<NotEnoughtPanel>())
		{
			FindObjectOfType<NotEnoughtPanel>().ExitPanel();
		}
		if (FindObjectOfType<ToostPanel>())
		{
			FindObjectOfType<ToostPanel>().ExitPanel();
		}
		if (FindObjectOfType<GemsStorePanel>())
		{
			FindObjectOfType<GemsStorePanel>().ExitPanel();
		}
	}

	public int GetBusShopIndex()
	{
		return busShopIndex;
	}

	/// <summary>
	/// Saves pagesOpened before the wait. If a tap opens a page during the 0.25 s, the counts no
	/// longer match and the old name is dropped. Example: back from Settting starts at 3,
	/// TweenStore raises it to 4, and currentPage stays Store.
	/// </summary>
	private IEnumerator setCurrentPageWithDelay(string s)
	{
		int opened = pagesOpened;
		yield return new WaitForSeconds(0.25f);
		if (pagesOpened == opened)
		{
			currentPage = s;
		}
	}

	/// <summary>
	/// Turning the camera on always applies. Turning it off is skipped if the page is BusSelection
	/// again when the wait ends.
	/// </summary>
	private IEnumerator DisableAndEnableBusCam(bool val, float timedelay)
	{
		yield return new WaitForSeconds(timedelay);
		// Bus selection opened again during the wait keeps its camera on.
		if (val || currentPage != "BusSelection")
		{
			busselectionCam.SetActive(val);
		}
	}

	/// <summary>
	/// Used only at start, so unlike the other Tween methods it leaves pagesOpened unchanged.
	/// </summary>
	private void TweenMenu()
	{
		StartCoroutine(ShowAd("menu", 0f, 0.45f));
		currentPage = "Menu";
		TweenPage(MenuObj);
		HideBanner();
	}

	private void TweenSetting()
	{
		HideBanner();
		currentPage = "Settting";
		pagesOpened++;
		DeTweenPage(MenuObj);
		TweenPage(settinObj);
	}

	/// <summary>
	/// Setting shopIndex to 0 and calling CheckIndex runs ShopFront(false). That leaves shopIndex
	/// at 1, the back arrow shown without animation, and shopObj1 sliding to x 0.
	/// </summary>
	private void TweenStore()
	{
		StartCoroutine(ShowAd("storepage", 0f, 0.45f));
		shopIndex = 0;
		CheckIndex();
		currentPage = "Store";
		pagesOpened++;
		DeTweenPage(MenuObj);
		TweenPage(storeObj);
		TweenPage(currencyObj);
		UpdateCurrency();
		HideBanner();
	}

	private void OpenStoreDiamond()
	{
		LoadStoreD();
	}

	private void OpenStoreCoins()
	{
		LoadStoreC();
	}

	/// <summary>
	/// Creates the diamond store panel only when none exists. Once Unity destroys the instance, the
	/// null check lets the next call create a new one.
	/// </summary>
	public void LoadStoreD()
	{
		if (!storePanelD)
		{
			storePanelD = Instantiate(storePanelDPref);
			JUIAnimation[] componentsInChildren = storePanelD.GetComponentsInChildren<JUIAnimation>();
			foreach (JUIAnimation jUIAnimation in componentsInChildren)
			{
				jUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.EnterNavBar);
			}
		}
	}

	public void LoadStoreC()
	{
		if (!storePanelC)
		{
			storePanelC = Instantiate(storePanelCPref);
			JUIAnimation[] componentsInChildren = storePanelC.GetComponentsInChildren<JUIAnimation>();
			foreach (JUIAnimation jUIAnimation in componentsInChildren)
			{
				jUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.EnterNavBar);
			}
		}
	}

	private void ShowGPlus()
	{
		if (FindObjectOfType<JGplusCaller>())
		{
			FindObjectOfType<JGplusCaller>().ShoweButtons();
		}
	}

	private void HideGplus()
	{
		if (FindObjectOfType<JGplusCaller>())
		{
			FindObjectOfType<JGplusCaller>().HideButtons();
		}
	}

	/// <summary>
	/// countNo starts at 0, so the first opening shows the usual ad. The next opening with countNo
	/// at 1 or more shows the big ad once and sets isShowed; after that only usual ads appear.
	/// </summary>
	private void TweenSelectioObj()
	{
		ScrollRect.GetComponent<UnityEngine.UI.ScrollRect>().horizontal = true;
		currentPage = "Selection";
		pagesOpened++;
		if (countNo >= 1 && !isShowed)
		{
			ShowCBigAds();
			isShowed = true;
		}
		else
		{
			StartCoroutine(ShowAd("levelsel", 0f, 0.45f));
		}
		countNo++;
		DeTweenPage(MenuObj);
		TweenPage(selectionObj);
		Debug.Log(busShopIndex + "Bus index is");
		HideBanner();
	}

	/// <summary>
	/// Opens only when the pref IsLevelLock plus the current Level number, such as IsLevelLock3, is
	/// exactly false; otherwise a toast is shown. Each opening restarts at bus 1.
	/// </summary>
	public void TweenBusSelection()
	{
		if (PlayerPrefs.GetString("IsLevelLock" + PlayerPrefs.GetInt("Level")) == "false")
		{
			StartCoroutine(ShowAd("upgradepage", 0f, 0.45f));
			busShopIndex = 1;
			currentPage = "BusSelection";
			pagesOpened++;
			DeTweenPage(selectionObj);
			ScrollRect.GetComponent<UnityEngine.UI.ScrollRect>().horizontal = false;
			TweenPage(currencyObj);
			UpdateCurrency();
			StartCoroutine(DisableAndEnableBusCam(true, 0f));
			TweenPage(busselectionObj);
			CheckBusIndex();
			HideBanner();
		}
		else
		{
			ToastMsgUnlockLevel(string.Empty);
		}
	}

	private void UpdateCurrency()
	{
		if (FindObjectOfType<CurrencyPanel>())
		{
			FindObjectOfType<CurrencyPanel>().UpdateCurrency();
		}
	}

	private void ShopBack()
	{
		ShopBack(true);
	}

	/// <summary>
	/// Sets shopIndex to 0 and, over 2 s, slides shopObj2 to x 0 and shopObj1 to x -25.64, showing
	/// only the forward arrow. A false argument skips the arrow's animator.
	/// </summary>
	private void ShopBack(bool shouldAnimateActive)
	{
		shopIndex = 0;
		iTween.MoveTo(shopObj2.gameObject, iTween.Hash("x", 0, "time", 2.0, "delay", 0.1, "easetype", "easeOutQuint"));
		iTween.MoveTo(shopObj1.gameObject, iTween.Hash("x", -25.64f, "time", 2.0, "delay", 0.1, "easetype", "easeOutQuint"));
		arrowfront.SetActive(true);
		if (shouldAnimateActive)
		{
			arrowfront.GetComponent<Animator>().enabled = true;
			arrowfront.GetComponent<Animator>().SetInteger("Index", 0);
		}
		arrowBack.SetActive(false);
	}

	private void ShopFront()
	{
		ShopFront(true);
	}

	/// <summary>
	/// Mirror of ShopBack: it sets shopIndex to 1, shows only the back arrow and slides shopObj1 to
	/// x 0 and shopObj2 to x 25.64.
	/// </summary>
	private void ShopFront(bool shouldAnimateActive)
	{
		shopIndex = 1;
		arrowBack.SetActive(true);
		if (shouldAnimateActive)
		{
			arrowBack.GetComponent<Animator>().enabled = true;
			arrowBack.GetComponent<Animator>().SetInteger("Index", 0);
		}
		arrowfront.SetActive(false);
		iTween.MoveTo(shopObj1.gameObject, iTween.Hash("x", 0, "time", 2.0, "delay", 0.1, "easetype", "easeOutQuint"));
		iTween.MoveTo(shopObj2.gameObject, iTween.Hash("x", 25.64f, "time", 2.0, "delay", 0.1, "easetype", "easeOutQuint"));
	}

	/// <summary>
	/// Ignored while a not-enough or toast popup is open. At 1 the index stays put, but
	/// CheckBusIndex still runs and moves the camera again.
	/// </summary>
	private void BusShopBack()
	{
		if (!FindObjectOfType<NotEnoughtPanel>() && !FindObjectOfType<ToostPanel>())
		{
			if (busShopIndex > 1)
			{
				busShopIndex--;
			}
			CheckBusIndex();
		}
	}

	/// <summary>
	/// Stops at 9; at 9 a tap keeps 9 and CheckBusIndex keeps the front arrow hidden.
	/// </summary>
	private void BusShopFront()
	{
		if (!FindObjectOfType<NotEnoughtPanel>() && !FindObjectOfType<ToostPanel>())
		{
			if (busShopIndex < 9)
			{
				busShopIndex++;
			}
			CheckBusIndex();
		}
	}

	/// <summary>
	/// Hides the back arrow at 1 and the front arrow at 9, and shows each elsewhere; the active
	/// checks call SetActive only when the state differs. It then moves the camera to
	/// busPoints[busShopIndex] over 2 s and updates the bus details.
	/// </summary>
	private void CheckBusIndex()
	{
		if (busShopIndex == 1 && busArrowBack.activeInHierarchy && busArrowBack.activeSelf)
		{
			busArrowBack.SetActive(false);
		}
		if (busShopIndex != 1 && !busArrowBack.activeInHierarchy && !busArrowBack.activeSelf)
		{
			busArrowBack.SetActive(true);
		}
		if (busShopIndex == 9 && busArrowFront.activeInHierarchy && busArrowFront.activeSelf)
		{
			busArrowFront.SetActive(false);
		}
		if (busShopIndex != 9 && !busArrowFront.activeInHierarchy && !busArrowFront.activeSelf)
		{
			busArrowFront.SetActive(true);
		}
		iTween.MoveTo(busselectionCam.gameObject, iTween.Hash("x", busPoints[busShopIndex].transform.position.x, "y", busPoints[busShopIndex].transform.position.y, "z", busPoints[busShopIndex].transform.position.z, "time", 2.0, "delay", 0.1, "easetype", "easeOutQuint"));
		busDetailObj.SetDetail(busShopIndex);
	}

	/// <summary>
	/// Switches to the other half: 0 runs ShopFront and 1 runs ShopBack, both without the arrow
	/// animation. Any other value does nothing.
	/// </summary>
	private void CheckIndex()
	{
		switch (shopIndex)
		{
		case 0:
			ShopFront(false);
			break;
		case 1:
			ShopBack(false);
			break;
		}
	}

	private void EnterPanelSound()
	{
	}

	/// <summary>
	/// Blocked while a popup is open. Otherwise it saves busShopIndex as BusNo and loads the
	/// Loading scene.
	/// </summary>
	private void PlayGame()
	{
		if (!FindObjectOfType<NotEnoughtPanel>() && !FindObjectOfType<ToostPanel>() && !FindObjectOfType<GemsStorePanel>() && !FindObjectOfType<GemsStorePanel>())
		{
			PlayerPrefs.SetInt("BusNo", busShopIndex);
			Application.LoadLevel("Loading");
		}
	}

	/// <summary>
	/// Starts the enter, animator-in and fade-in animations on each JUIAnimation found under the
	/// object. GetComponentsInChildren without an argument skips inactive children.
	/// </summary>
	private void TweenPage(GameObject gameObj)
	{
		Invoke("EnterPanelSound", 0.45f);
		JUIAnimation[] componentsInChildren = gameObj.GetComponentsInChildren<JUIAnimation>();
		foreach (JUIAnimation jUIAnimation in componentsInChildren)
		{
			jUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.EnterNavBar);
			jUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.animatorIn);
			jUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.FadeIn);
		}
	}

	private void DeTweenPage(GameObject gameObj)
	{
		JUIAnimation[] componentsInChildren = gameObj.GetComponentsInChildren<JUIAnimation>();
		foreach (JUIAnimation jUIAnimation in componentsInChildren)
		{
			jUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.ExitNavBar);
			jUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.animatorOut);
			jUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.FadeOut);
		}
	}

	/// <summary>
	/// Creates a toast only if there is none from an earlier call, so repeated taps do not stack
	/// toasts.
	/// </summary>
	private void ToastMsgUnlockLevel(string msg)
	{
		if (toastPanel == null)
		{
			toastPanel = Instantiate(toastPanelPref);
			TweenPage(toastPanel);
		}
	}

	private void ExitBonusPanel()
	{
		DeTweenPage(exitBonusPanel);
	}

	/// <summary>
	/// Hides the free marker once both free gem and free coin counts are 0; nothing here shows it
	/// again.
	/// </summary>
	private void CheckFreeShop()
	{
		if (PlayerPrefs.GetInt("NoOfFreeGems") == 0 && PlayerPrefs.GetInt("NoOfFreeCoins") == 0)
		{
			freeMsgOBjShop.SetActive(false);
		}
	}

	private void ShowExitPage()
	{
		if (FindObjectOfType<MoreGameAction>())
		{
			FindObjectOfType<MoreGameAction>().ShowExitPageByOther();
		}
	}

	/// <summary>
	/// Escape, which Unity also reports for the Android back button, drives BackToPrevious.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			BackToPrevious();
		}
	}

	private void OpenPrivacy()
	{
		Application.OpenURL("https://sites.google.com/a/galrotorlab.com/alif-gamez_lab/home/privacy_policy");
	}

	private void OpenSite()
	{
		Application.OpenURL("http://galrotor.com/");
	}
}
