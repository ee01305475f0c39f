/*
 * Chooses an ad network for each game screen from a downloaded XML config, loads the networks in a
 * timed start-up sequence, and shows ads on request behind a cooldown. Start fills the per-screen
 * network codes, and SetAdsSequenceVal then starts CreatesAds. LoadAd and ShowAd turn a screen
 * name into its code and dispatch it with SendMessage to a method on this GameObject named after
 * the code, with "Show" prefixed for display. The AdMob, ChartBoost and AdColony show paths share
 * one previousTime stamp, so a show through any of them restarts the cooldown for the others.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class JAdController : MonoBehaviour {

/// <summary>
/// Raw attribute text from the config node, in the order Start reads it; slots 7 and 8 are the two
/// cooldowns in seconds.
/// </summary>
private string[] nodeVal= new string[11];

	private int timeToLoad=40;
	
	private int timeToLoadAdc=5;
	private XmlNode node1;
	
	private float currentTime;
	/// <summary>
	/// Time of the last ad shown. It is set only when the download succeeds, so on the fallback
	/// path it stays 0 and the first Showad passes once Time.time reaches 40.
	/// </summary>
	private float previousTime;
	
	private   JGoogleDll jgoogleDll;
	
	private JGoogleAnalytics jGoogleAnalytics;
	private ChartboostExample jChartBoost ;
	private JAdColony jAdColony ;
	private JGplusCaller jGplusCaller;
	private JNotificationNative jNotificationNative;
	
	string menu ;
	 string levelsel  ;
	 string levelcom  ;
	 string levelfail  ;
	 string levelpas  ;
	 string gamewin  ;
	string upgradepage  ;
	 string storepage ;
	 string shouldShowAdcolony;

	
	// Use this for initialization
	IEnumerator Start()
	{
		jGoogleAnalytics = GetComponent<JGoogleAnalytics>();
		jgoogleDll=GetComponent<JGoogleDll>();
		jChartBoost = GetComponent<ChartboostExample>();
		jAdColony  = GetComponent<JAdColony>();
		jGplusCaller = GetComponent<JGplusCaller>();
		jNotificationNative = GetComponent<JNotificationNative>();
		
		// Keeps the controller and its sibling ad components alive across scene loads so the
		// cooldown timestamps persist.
		DontDestroyOnLoad(gameObject);
		string url = "http://games.example/mobilegames/datagames/bussimulator.xml";
		
		
		WWW www = new WWW(url);
		yield return www;
		if(www.error == null)
		{
			
			previousTime = Time.time;
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(www.text);
			node1 = xmlDoc.SelectNodes("GameName/ads")[0];
			nodeVal[0]=node1.Attributes.GetNamedItem("menu").Value;
			nodeVal[1]=node1.Attributes.GetNamedItem("levelsel").Value;
			nodeVal[2]=node1.Attributes.GetNamedItem("levelcom").Value;
			nodeVal[3]=node1.Attributes.GetNamedItem("levelfail").Value;
			nodeVal[4]=node1.Attributes.GetNamedItem("levelpas").Value;
			nodeVal[5]=node1.Attributes.GetNamedItem("gamewin").Value;
			nodeVal[6]=node1.Attributes.GetNamedItem("adc").Value;
			nodeVal[7]=node1.Attributes.GetNamedItem("adtime").Value;
			nodeVal[8]=node1.Attributes.GetNamedItem("adctime").Value;
			nodeVal[9]=node1.Attributes.GetNamedItem("upgradepage").Value;
			nodeVal[10]=node1.Attributes.GetNamedItem("storepage").Value;
			// int.Parse throws on non-numeric text, which ends this coroutine before any network
			// codes are set.
			timeToLoad=int.Parse(nodeVal[7]);
			timeToLoadAdc=int.Parse(nodeVal[8]);
			
			SetAdsSequenceVal(AdNetworkOr(nodeVal[0],"c"),AdNetworkOr(nodeVal[1],"ad"),AdNetworkOr(nodeVal[2],"ad"),AdNetworkOr(nodeVal[3],"ad"),AdNetworkOr(nodeVal[4],"ad"),AdNetworkOr(nodeVal[5],"ad"),nodeVal[6],AdNetworkOr(nodeVal[9],"ad"),AdNetworkOr(nodeVal[10],"adc"));	
		}
		else
		{
			 // Fallback codes used when the download fails; AdColony display is turned off by
			 // passing "false".
			 SetAdsSequenceVal("c","ad","ad","ad","ad","ad","false","ad","adc");	
			
		}
	}
	
	
	private static string AdNetworkOr(string name, string fallback)
	{
		// Any value other than these four codes is replaced by the caller's default, so a typo in
		// the config cannot name a nonexistent method.
		if(name == "c" || name == "ad" || name == "adc" || name == "0")
			return name;
		return fallback;
	}
	
	void SetAdsSequenceVal(string m,string ls,string lc,string lf,string lp,string gw,string adc,string up,string sp)
	{
		menu=m;
		levelsel=ls;
		 levelcom=lc;
	 levelfail=lf;
		levelpas=lp;
		 gamewin=gw;
		 upgradepage=up;
		 // The adc flag is the seventh argument but the raw config text, not checked by
		 // AdNetworkOr; Showadc only reacts to exactly "true".
		 shouldShowAdcolony=adc;
		 storepage=sp;
		
		  StartCoroutine(CreatesAds()); 
	}
	
	
	
	void menu0()
	{
		
	}
	
	void Show0()
	{
		
	}
	
	
	/// <summary>
	/// Staggers start-up so each SDK call happens at a distinct time: roughly 1, 3, 5, 7 and 17
	/// seconds after the sequence starts.
	/// </summary>
	IEnumerator CreatesAds()
	{
		yield return new WaitForSeconds(0);
		if(menu=="c")
		{
			LoadChartBoost();
		}
		  yield return new WaitForSeconds(1);
		LoadAdColony();
		
		yield return new WaitForSeconds(2);
		CreateFullAdmob();
		CreateBanner();
		
		yield return new WaitForSeconds(2);
		LoadAd("menu");
		LoadAd("levelcom");

		yield return new WaitForSeconds(2);
	
		float xval = Screen.width * 0.05f;
		float yval = Screen.height * 0.10f;
		// Places the button at 5% of screen width and 10% of height, e.g. (64, 72) on a 1280x720
		// screen.
		jGplusCaller.CreateGPlusButton((int)xval,(int)yval);
		
		yield return new WaitForSeconds(10);
		jNotificationNative.SetLocalNotification();
		AddPushWoosh();
		
	}
		

	public void LoadAd(string at)
	{
		// Sends the stored code itself, so "c", "ad" and "adc" reach c, ad and adc below; without
		// options Unity reports an error when no method has that name. Unrecognised screen names
		// do nothing.
		switch(at)
		{
		
			case "menu":
			
					Debug.Log(menu + "  adfadfadf");
				SendMessage(menu );	
			break;
			
			
			
			case "levelsel":
			
			
			SendMessage(levelsel );
			
			break;
			
			
			case "levelcom":
			
			SendMessage(levelcom );
			break;
			
			case "levelfail":
			
			SendMessage(levelfail );
			break;
			
			case "levelpas":
			
			SendMessage(levelpas );
			break;
			
			case "gamewin":
			
			SendMessage(gamewin );
			break;
				
				case "upgradepage":
			
			SendMessage(upgradepage );
			break;
				
				
				
			case "storepage":
	
			SendMessage(storepage );
			break;
			case "Null":
			
			SendMessage("ad");
			break;
		 
		}
	}

	/// <summary>
	/// Unknown values are ignored.
	/// </summary>
	public void ShowAd(string at)
	{
		switch(at)
		{
			
		case "menu":
				
			
				Debug.Log("At Menu " + menu );
			// A "0" code reaches the empty Show0, which switches display off for that screen.
			SendMessage("Show" + menu,SendMessageOptions.DontRequireReceiver);	
			break;
			
		case "levelsel":
			
			
			SendMessage("Show" + levelsel,SendMessageOptions.DontRequireReceiver);
			
			break;
			
			
		case "levelcom":
			
			SendMessage("Show" + levelcom,SendMessageOptions.DontRequireReceiver );
			break;
			
		case "levelfail":
			
			SendMessage("Show" + levelfail,SendMessageOptions.DontRequireReceiver );
			break;
			
		case "levelpas":
			
			SendMessage("Show" + levelpas,SendMessageOptions.DontRequireReceiver );
			break;
			
		case "gamewin":
			
			SendMessage("Show" + gamewin,SendMessageOptions.DontRequireReceiver );
			break;
			
			case "upgradepage":
			
			SendMessage("Show" + upgradepage,SendMessageOptions.DontRequireReceiver );
			break;
			
			case "storepage":
			
			SendMessage("Show" + storepage,SendMessageOptions.DontRequireReceiver );
			break;
		}
	}

	public void AddPushWoosh()
	{
		// Adds the push component at most once per install: the PlayerPrefs flag set below makes
		// later checks fail.
		if(PlayerPrefs.GetInt("Level") >= 3  &&  PlayerPrefs.GetInt("OnTimeAdd") <=0)  
	{
		gameObject.AddComponent<PushNotificationsAndroid>();
		PlayerPrefs.SetInt("OnTimeAdd",1);
	}
	}
	
	#region CHART BOOST
	void c()
	{
		LoadChartBoost();
	}

	// Admob Ad Loaded
	void ad()
	{
		LoadAdmob();
	}
		
	void adc()
	{
		LoadAdColony();
	}	
	
	
	void Showc()
	{
		
		ShowChartBoost();
	}
	
	
	void Showad()
	{
		// Seconds left on the cooldown. Example: timeToLoad 40, previousTime 100, now 130 gives
		// 10, so nothing shows; at 141 it gives -1, the ad shows and the timer restarts from 141.
		currentTime = timeToLoad - (Time.time - previousTime); // update control
		
		
		if(currentTime <= 0)
	{
		ShowAdmob();
		previousTime = Time.time;
		}
	}
	
	
	void Showadc()
	{
		if(shouldShowAdcolony == "true")
		{
		currentTime = timeToLoadAdc - (Time.time - previousTime); // update control
		
		
		if(currentTime <= 0)
		{
			ShowAdColony();
		previousTime = Time.time;
		}
		}
	}
	
	#endregion
	
	void CreateFullAdmob()
	{
		jgoogleDll.StartInterstitialAd();
	}
	
	void LoadAdmob()
	{
			jgoogleDll.LoadInterstitialAd();
	}
	
	void ShowAdmob()
	{
			jgoogleDll.ShowInterstitialAd();
	}
	
	

	
	void LoadChartBoost()
	{
		Debug.Log("Chart B load");
		jChartBoost.CacheChartBoost();
	}
	
	
	void ShowChartBoost()
	{
		Debug.Log("Show  C ");
		
		// Restarts the shared cooldown, so a ChartBoost show also delays the next AdMob or
		// AdColony show.
		previousTime = Time.time;
		jChartBoost.ShowChartBoost();
	}
	
	void LoadAdColony()
	{

		// JAdColony.LoadAd re-runs its Initialize, configuring the SDK again.
		jAdColony.LoadAd();
	}
	
	void ShowAdColony()
	{
			// Plays a video in the first configured AdColony zone.
			jAdColony.ShowAd();
	}
	

	#region BANNER
	
	public void CreateBanner()
	{
		jgoogleDll.CreateBannerUpperCneter();
	}
	
	public void HideBanner()
	{
		jgoogleDll.B1Hide();
	}
	
	public void ShowBanner()
	{
		jgoogleDll.B1Show();
	}
	#endregion

	
	#region Advertiser Load And Show
	
	public void OpenMoreGame()
	{
		// Searches the whole scene, not just this GameObject; nothing happens if no MoreGameAction
		// exists.
		if(FindObjectOfType<MoreGameAction>())
		FindObjectOfType<MoreGameAction>().OpenMoreGame();
	}
	#endregion
}
