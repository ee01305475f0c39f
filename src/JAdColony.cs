using UnityEngine;
using System.Collections;

/// <summary>
/// Wraps AdColony video ads and grants the in-game reward for whichever store screen is open when a
/// video ends.
/// </summary>
public class JAdColony : MonoBehaviour {

	private void Start()
	{
	  Initialize();
	}
    private int currency;
	/// <summary>
	/// Restarts itself each time, trying a video every 5 seconds while this component runs.
	/// </summary>
	IEnumerator ShowNow()
	{
		yield return new WaitForSeconds(5);
		ShowAd();
		StartCoroutine(ShowNow());
		
	}
	public void Initialize () {
	    Debug.Log("ITs Initializze");
		// Plain assignment replaces earlier handlers, so calling Initialize again through LoadAd
		// does not stack callbacks.
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnV4VCResult = OnV4VCResult;
		
		// Set up the first zone and a list of additional zone IDs in an array
		AdColony.Configure
		(
			// AdColony version for mediation purposes
		"version:1.0,store:google",
			
			// app_id from your controls panel with AdColony
			"YOUR_ADCOLONY_APP_ID",
			
			// Zone id list with index 0 being the first zone from your control panel,
			// followed by any other zone IDs defined
			"YOUR_ADCOLONY_ZONE_ID_1",
			"YOUR_ADCOLONY_ZONE_ID_2",
			"YOUR_ADCOLONY_ZONE_ID_3",
			"YOUR_ADCOLONY_ZONE_ID_4"
		);				
	}
	
	
	public  void PlayAVideo (string zoneID) {
		// Query AdColony to see if a video ad is available for playback
		if (AdColony.IsVideoAvailable (zoneID)) {
			Debug.Log("Play AdColony Video");
			AdColony.ShowVideoAd (zoneID);		
		} else {
			SaySomethingWrong();
			Debug.Log("Video Not Available");
		}
	}
	
	void OnVideoFinished (bool ad_was_shown) {
		Debug.Log("On Video Finished");
	    // Reconfigures AdColony 2 seconds later through LoadAd, which reruns Initialize.
	    Invoke("LoadAd",2);
		if (ad_was_shown) {
			GiveSomeReward();
		}
	}
	
	public  void PlayV4VCAd (string zoneID, bool prePopup, bool postPopup) {
		
		// Query AdColony to see if a V4VC ad is available for playback
		if (AdColony.IsV4VCAvailable (zoneID)) {
			Debug.Log("Play AdColony V4VC Ad");
			if (prePopup) {
				// false for no pop up asking if they want to close the ad, true for pop up
				AdColony.OfferV4VC (postPopup, zoneID);
			} else { 
				AdColony.ShowV4VC (postPopup, zoneID);
			}
		} else {
			Debug.Log("V4VC Ad Not Available");
		}
	}
	
	void OnV4VCResult (bool success, string name, int amount) {
		if (success) {
			Debug.Log("V4VC SUCCESS: name = " + name + ", amount = " + amount);
			currency += amount;
			GiveSomeReward();
		} else {
			SaySomethingWrong();
			Debug.LogWarning("V4VC FAILED!");
		}
	}
	
	void SaySomethingWrong () {
	}
	
	/// <summary>
	/// Matches the names Unity gives instantiated store prefabs. Each one open adds its own reward,
	/// and an unset key reads as 0.
	/// </summary>
	void GiveSomeReward () {
		if(GameObject.Find("StoreCharge(Clone)")){
			PlayerPrefs.SetInt("CurrentLives",PlayerPrefs.GetInt("CurrentLives")+1);
		}
		if(GameObject.Find("StoreCoins(Clone)")){
			PlayerPrefs.SetInt("Coins",PlayerPrefs.GetInt("Coins")+100);
		}
		
		if(GameObject.Find("StoreGems(Clone)")){
			PlayerPrefs.SetInt("Gems",PlayerPrefs.GetInt("Gems")+1);
		}
		if(FindObjectOfType<CurrencyPanel>()){
			FindObjectOfType<CurrencyPanel>().UpdateCurrency();
		}
	}


	
	
	void Update()
	{
		
	}
	
	public void LoadAd()
	{
	    Initialize();
	}
	
	public void HideAd()
	{
		PlayAVideo("YOUR_ADCOLONY_ZONE_ID_1");
	
	}
	
	public void ShowAd()
	{
		PlayAVideo("YOUR_ADCOLONY_ZONE_ID_1");
	}
	public void ShowAdV()
	{
		PlayAVideo("YOUR_ADCOLONY_ZONE_ID_4");
	}
	
}
