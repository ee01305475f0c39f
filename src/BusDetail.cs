/*
 * Runs a bus shop detail panel. SetDetail reads each bus's upgrade levels and lock state from
 * PlayerPrefs, then shows the prices, the bars and the action button that applies. The upgrade and
 * purchase handlers return at once if a popup is open. Otherwise they take the shown bus index
 * from UIROOT, deduct Coins or Gems, show a toast, refresh the currency panel and redraw. Lock
 * state is a string stored under "IsBusLock" plus the bus number, and only the exact value "false"
 * means unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class BusDetail : MonoBehaviour {


	public TextMesh busnametext;
	public TextMesh speedPricetext;
	public TextMesh damagePricetext;
	public GameObject speedUpgradeBtn;
	public GameObject damageUpgradeBtn;
	public GameObject PlayBtn;
	public GameObject buyBtn;
	public GameObject shareBtn;
	public GameObject rateBtn;
	/// <summary>
	/// Set by CheckBusLock for the bus shown last. The upgrade handlers read it, so SetDetail must
	/// have run for the same index that UIROOT reports.
	/// </summary>
	bool isBusLock=false;
	public TextMesh busPriceText;

	/// <summary>
	/// Only elements 0 and 1 are recolored, one for each level that can be bought.
	/// </summary>
	public SpriteRenderer[] speedBars;  //3
	public SpriteRenderer[] damageBars;	//3

	/// <summary>
	/// White marks an upgrade level that has been bought; the reddish tint in hideColor marks one
	/// that has not.
	/// </summary>
	Color defaultColor = new Color (1f, 1f, 1f, 1f);
	Color hideColor = new Color (1f, 0.15f, 0.15f, 1f);



	/// <summary>
	/// Indexed by the current upgrade level, so level 0 costs 200 and level 1 costs 400. SetDetail
	/// shows level 2 as MAXED.
	/// </summary>
	public int[] speedPrice = {200, 400};	//2
	public int[] damagePrice = {150, 250};  //2
	/// <summary>
	/// Gem price for each bus index. Entries 0 to 3 are zero, and CheckBusLock never shows a buy
	/// button for those buses.
	/// </summary>
	public int[] busPrice ={ 0, 0, 0, 0, 40, 80, 160, 320, 640, 800};				//10
	public GameObject toastPanelPref;
	public GameObject toastPanelNEPref;
	public GameObject toastPanelCPPref;
	/// <summary>
	/// These hold the spawned popups. While one still exists, the matching Toast method does not
	/// spawn another.
	/// </summary>
	GameObject toastPanel;
	GameObject toastPaneNE;
	GameObject toastPanelCp;

	// Use this for initialization
	void Start () {
		PrefSection ();
	}

	void PrefSection(){

	}

	public void DisableButtons(){
		PlayBtn.SetActive (false);
		buyBtn.SetActive (false);
		shareBtn.SetActive (false);
		rateBtn.SetActive (false);
	}

	/// <summary>
	/// A level below 2 indexes the price array and shows its button. A level of 2 or more shows
	/// MAXED and hides the button. For example, damage level 1 shows 250.
	/// </summary>
	public void SetDetail(int busNo){
		speedUpgradeBtn.SetActive (false);
		damageUpgradeBtn.SetActive (false);
		int damageNo = 0;
		int speedNo = 0;
		string dStr = "MAXED";
		string sStr = "MAXED";
		if (GetDamageUp (busNo) < 2) {
			damageNo = damagePrice [GetDamageUp (busNo)];
			dStr = damageNo.ToString ();
			damageUpgradeBtn.SetActive (true);
		}
		if (GetSpeedUp (busNo) < 2) {
			speedNo = speedPrice [GetSpeedUp (busNo)];
			sStr = speedNo.ToString ();
			speedUpgradeBtn.SetActive (true);
		}
		damagePricetext.text = dStr;
		speedPricetext.text = sStr;
		SetColorForLastBarSpeed (busNo);
		SetColorForLastBarDam (busNo);

		// Runs last so the action buttons match the lock state; it also refreshes isBusLock for
		// the upgrade handlers.
		CheckBusLock (busNo);
	}

	void CheckBusLock(int busNo){
		PlayBtn.SetActive (false);
		buyBtn.SetActive (false);
		shareBtn.SetActive (false);
		rateBtn.SetActive (false);
		// Any value other than exactly "false", including a key that was never set, counts as
		// locked.
		if (PlayerPrefs.GetString ("IsBusLock" + busNo) != "false") {
			isBusLock = true;
		} else {
			isBusLock = false;
		}
		// Buses 0 and 1 are always playable. While locked, bus 2 offers share, bus 3 offers rate,
		// and every higher index offers a gem purchase with its price shown.
		switch (busNo) {
		case 0:
			PlayBtn.SetActive(true);
			isBusLock=false;
			break;
		case 1:
			PlayBtn.SetActive(true);
			isBusLock=false;
			break;
		case 2:
			if (PlayerPrefs.GetString ("IsBusLock" + busNo) == "false") {
				PlayBtn.SetActive (true);
			} else {
				shareBtn.SetActive(true);
			}
			break;
		case 3:
			if (PlayerPrefs.GetString ("IsBusLock" + busNo) == "false") {
				PlayBtn.SetActive (true);
			} else {
				rateBtn.SetActive(true);
			}
			break;
		default:
			if (PlayerPrefs.GetString ("IsBusLock" + busNo) == "false") {
				PlayBtn.SetActive (true);
			} else {
				buyBtn.SetActive(true);
				SetBusPrice(busNo);
			}
			break;
		}
	}

	void UpgradeDamage(){
		// Does nothing while a not-enough, toast or gems-store panel exists, so a tap behind an
		// open popup has no effect.
		if (FindObjectOfType<NotEnoughtPanel>() || FindObjectOfType<ToostPanel>() || FindObjectOfType<GemsStorePanel>()){
			return;
		}
		int currentBusNumber = FindObjectOfType<UIROOT> ().GetBusShopIndex ();
		if (isBusLock) {
			ToastCannotUp ("UNLOCK BUS TO\n UPGRADE", busPrice [currentBusNumber].ToString ());
			return;
		}
		// The price is read at the current level before SetDamageUp increments it. For example,
		// level 0 charges 150 and then stores level 1.
		if (PlayerPrefs.GetInt ("Coins") >= damagePrice [GetDamageUp (currentBusNumber)]) {
			Debug.Log ("Is This" + busPrice [currentBusNumber] + PlayerPrefs.GetInt ("Coins"));
			DeductCurrency (damagePrice [GetDamageUp (currentBusNumber)], "Coins");
			ToastMsg ("YOU HAVE SUCCESFULLY\nUPGRADE THE BUS");
			FindObjectOfType<CurrencyPanel> ().UpdateCurrency ();
			SetDamageUp (currentBusNumber);
			// Redraws the prices, bars and buttons for the new level.
			SetDetail (currentBusNumber);
		} else {
			ToastMsgNotEnough("NOT ENOUGH COINS", "COST", ": " + damagePrice[GetDamageUp (currentBusNumber)], ": " + PlayerPrefs.GetInt ("Coins"));
			Debug.Log ("Not Enough Diamond");
		}
	}

	void UpgradeSpeed(){
		if (FindObjectOfType<NotEnoughtPanel>() || FindObjectOfType<ToostPanel>() || FindObjectOfType<GemsStorePanel>()){
			return;
		}
		int currentBusNumber = FindObjectOfType<UIROOT> ().GetBusShopIndex ();
		if (isBusLock) {
			ToastCannotUp ("UNLOCK BUS TO\n UPGRADE", busPrice [currentBusNumber].ToString ());
			return;
		}
		if (PlayerPrefs.GetInt ("Coins") >= speedPrice [GetSpeedUp (currentBusNumber)]) {
			Debug.Log ("Is This" + busPrice [currentBusNumber] + PlayerPrefs.GetInt ("Coins"));
			DeductCurrency (speedPrice [GetSpeedUp (currentBusNumber)], "Coins");
			ToastMsg ("YOU HAVE SUCCESFULLY\nUPGRADE THE BUS");
			FindObjectOfType<CurrencyPanel> ().UpdateCurrency ();
			SetSpeedUp (currentBusNumber);
			SetDetail (currentBusNumber);
		} else {
			ToastMsgNotEnough("NOT ENOUGH COINS", "COST", ": " + speedPrice[GetSpeedUp (currentBusNumber)], ": " + PlayerPrefs.GetInt ("Coins"));
			Debug.Log ("Not Enough Diamond");
		}
	}

	/// <summary>
	/// Subtracts from the balance stored under the given key; it does not check the balance itself.
	/// </summary>
	void DeductCurrency(int priceToDeduct, string prefName){
		PlayerPrefs.SetInt (prefName, PlayerPrefs.GetInt (prefName) - priceToDeduct);
	}

	public void PurchaseBus(){
		PurchaseItem ();
	}

	/// <summary>
	/// Charges the gem price of the shown index but always clears the lock key for bus 2, then
	/// redraws the buttons for the shown index. With bus 2 shown, its price entry is 0, so no gems
	/// are taken.
	/// </summary>
	public void UnlockSecondBus(){
		int currentBusNumber = FindObjectOfType<UIROOT> ().GetBusShopIndex ();
		Debug.Log ("Is This" + busPrice [currentBusNumber] + PlayerPrefs.GetInt ("Gems"));
		DeductCurrency (busPrice [currentBusNumber], "Gems");
		ToastMsg ("YOU HAVE SUCCESFULLY\nUNLOCK THE BUS");
		FindObjectOfType<CurrencyPanel> ().UpdateCurrency ();
		PlayerPrefs.SetString ("IsBusLock2", "false");
		CheckBusLock (currentBusNumber);
	}

	/// <summary>
	/// Same flow as UnlockSecondBus, but it clears the lock key for bus 3, whose price entry is
	/// also 0.
	/// </summary>
	public void UnlockThirdBus(){
		int currentBusNumber = FindObjectOfType<UIROOT> ().GetBusShopIndex ();
		Debug.Log ("Is This" + busPrice [currentBusNumber] + PlayerPrefs.GetInt ("Gems"));
		DeductCurrency (busPrice [currentBusNumber], "Gems");
		ToastMsg ("YOU HAVE SUCCESFULLY\nUNLOCK THE BUS");
		FindObjectOfType<CurrencyPanel> ().UpdateCurrency ();
		PlayerPrefs.SetString ("IsBusLock3", "false");
		CheckBusLock (currentBusNumber);
	}

	void PurchaseItem(){
		if (FindObjectOfType<NotEnoughtPanel>() || FindObjectOfType<ToostPanel>() || FindObjectOfType<GemsStorePanel>()){
			return;
		}
		Debug.Log ("Purchasing");
		int currentBusNumber = FindObjectOfType<UIROOT> ().GetBusShopIndex ();
		// Gems must cover the price. For example, bus 6 costs 160, so a balance of 200 passes and
		// leaves 40.
		if (PlayerPrefs.GetInt ("Gems") >= busPrice [currentBusNumber]) {
			Debug.Log ("Is This" + busPrice [currentBusNumber] + PlayerPrefs.GetInt ("Gems"));
			DeductCurrency (busPrice [currentBusNumber], "Gems");
			ToastMsg ("YOU HAVE SUCCESFULLY\nUNLOCK THE BUS");
			FindObjectOfType<CurrencyPanel> ().UpdateCurrency ();
			// Writes the exact "false" that CheckBusLock treats as unlocked, then redraws so Play
			// replaces Buy.
			PlayerPrefs.SetString ("IsBusLock" + currentBusNumber, "false");
			CheckBusLock (currentBusNumber);
		} else {
			ToastMsgNotEnough("NOT ENOUGH DIAMOND", "COST", ": " + busPrice[currentBusNumber], ": " +  PlayerPrefs.GetInt ("Gems"));
			Debug.Log ("Not Enough Diamond");
		}
	}

	void SetBusPrice(int busNo){
		busPriceText.text = busPrice [busNo].ToString ();
	}


	/// <summary>
	/// Level 0 tints both bars, level 1 restores only the first bar, and any higher level restores
	/// both.
	/// </summary>
	void SetColorForLastBarSpeed(int busNo){
		switch (GetSpeedUp (busNo)) {
		case 0:
			speedBars[0].color=hideColor;
			speedBars[1].color=hideColor;
			break;
		case 1:
			speedBars[0].color=defaultColor;
			speedBars[1].color=hideColor;
			break;
		default:
			speedBars[0].color=defaultColor;
			speedBars[1].color=defaultColor;
			break;
		}
	}

	void SetColorForLastBarDam(int busNo){
		switch (GetDamageUp (busNo)) {
		case 0:
			damageBars[0].color=hideColor;
			damageBars[1].color=hideColor;
			break;
		case 1:
			damageBars[0].color=defaultColor;
			damageBars[1].color=hideColor;
			break;
		default:
			damageBars[0].color=defaultColor;
			damageBars[1].color=defaultColor;
			break;
		}
	}

	/// <summary>
	/// Reads a key such as "Bus4DamageUp"; a bus that was never upgraded reads 0, the
	/// PlayerPrefs.GetInt default.
	/// </summary>
	int GetDamageUp(int busNo){
		return PlayerPrefs.GetInt ("Bus"+busNo+"DamageUp");
	}

	/// <summary>
	/// Adds one with no upper bound here; SetDetail hides the button once the value reaches 2.
	/// </summary>
	void SetDamageUp(int busNo){
		PlayerPrefs.SetInt("Bus"+busNo+"DamageUp", PlayerPrefs.GetInt ("Bus"+busNo+"DamageUp") + 1);
	}

	int GetSpeedUp(int busNo){
		return PlayerPrefs.GetInt ("Bus"+busNo+"SpeedUp");
	}
	
	void SetSpeedUp(int busNo){
		PlayerPrefs.SetInt("Bus"+busNo+"SpeedUp", PlayerPrefs.GetInt ("Bus"+busNo+"SpeedUp") + 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Spawns the cannot-upgrade popup only if the previous one is gone, starts each child's entry
	/// animation, then fills in the message and the bus cost.
	/// </summary>
	void ToastCannotUp(string msg, string busCost){
		if (!toastPanelCp) {
			toastPanelCp = Instantiate (toastPanelCPPref);
			JUIAnimation[] animsCp = toastPanelCp.GetComponentsInChildren<JUIAnimation> ();
			foreach (JUIAnimation anim in animsCp) {
				anim.StartAnimationWithParam (JUIAnimation.AnimationType.EnterNavBar);
			}
			toastPanelCp.GetComponent<CannotUpgradePanel>().SetMessage(msg, busCost);
		}
	}

	void ToastMsg(string s){
		if (!toastPanel) {
			toastPanel = Instantiate (toastPanelPref);
			JUIAnimation[] anims = toastPanel.GetComponentsInChildren<JUIAnimation> ();
			foreach (JUIAnimation anim in anims) {
				anim.StartAnimationWithParam (JUIAnimation.AnimationType.EnterNavBar);
			}
			toastPanel.GetComponent<ToostPanel>().SetMessage(s);
		}
	}

	/// <summary>
	/// Spawns the not-enough popup, animates its children and passes the title, label, cost and
	/// balance strings.
	/// </summary>
	void ToastMsgNotEnough(string title, string msg, string price, string avail){
		if (!toastPanel) {
			toastPaneNE = Instantiate (toastPanelNEPref);
			JUIAnimation[] anims = toastPaneNE.GetComponentsInChildren<JUIAnimation> ();
			foreach (JUIAnimation anim in anims) {
				anim.StartAnimationWithParam (JUIAnimation.AnimationType.EnterNavBar);
			}
			toastPaneNE.GetComponent<NotEnoughtPanel>().SetMessage(title, msg, price, avail);
		}
	}

}
