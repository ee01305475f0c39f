/*
 * Fetches an XML ad configuration at start and again about every 60 seconds, picks which app to
 * promote and downloads its banner into a GUI texture. Start and ResetAds parse the same way: the
 * bannerAdToShow node gives the app and store ids, which can be replaced by one of eight numbered
 * pairs, and a node named after packageId decides whether banners show. A banner loads only when
 * the promoted app differs from packageId. Each frame, unless certain menus are open, clicks on
 * the close texture or the banner are checked.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class SmallAdsHandler : MonoBehaviour {

	XmlNode node1;
	XmlNode node2;
	string mgName1;
	string appId1;
	string shouldShowS;
	public string packageId;
	string comId;
	string shouldUse;
	string randId1;
	string randId2;
	string randId3;
	string randId4;

	/// <summary>
	/// Store link prefix; a banner click appends comId and then appId1.
	/// </summary>
	string comMarketLink = "market://details?id=";
	string comImageLink = "https://media.example/allurl-mg/";

	/// <summary>
	/// Reference layout size; GuiTextureSizer scales sizes from this resolution to the current
	/// screen.
	/// </summary>
	float buildTexPageWidth = 1280;
	float buildTexPageHeight = 800;

	public GameObject smallBannerTexture;
	public GUITexture closeGui;
	// Use this for initialization
	IEnumerator Start () {
		GuiTextureSizer (closeGui, 55, 55);
		// Keeps the handler alive across scene loads, so the refresh loop and OnLevelWasLoaded
		// keep running.
		DontDestroyOnLoad (gameObject);
		string xmlfileUrl2 = "http://ads.example/mobilegames/datagames/bussimulator.xml";
		WWW www = new WWW (xmlfileUrl2);
		// Waits for the download. On error, the parsing is skipped but the next refresh is still
		// scheduled.
		yield return www;
		if (www.error == null) {
			XmlDocument xmlDoc = new XmlDocument ();
			xmlDoc.LoadXml(www.text);
			node1 = xmlDoc.SelectNodes("GameName/bannerAdToShow") [0];
			mgName1 = node1.Attributes.GetNamedItem("appName").Value;
			appId1 = node1.Attributes.GetNamedItem("appId").Value;
			comId = node1.Attributes.GetNamedItem("comId").Value;
			shouldUse = node1.Attributes.GetNamedItem("shouldUse").Value;
			// Only the exact string "true" swaps in a random alternative pair of ids.
			if(shouldUse == "true"){
				TakeRandomId();
			}
			node2 = xmlDoc.SelectNodes("GameName/"+packageId) [0];
			// If there is no node for this package, banners stay hidden.
			shouldShowS = node2 != null ? node2.Attributes.GetNamedItem("shouldShow").Value : "false";
			if(appId1 != packageId && shouldShowS == "true"){
				StartCoroutine (LoadTexture (smallBannerTexture, comImageLink + appId1 + "Banner.jpg"));
			}
		} 
		// ResetAds starts itself again at its end, so the fetch repeats every 60 seconds plus
		// download time for as long as the object lives.
		StartCoroutine (ResetAds ());
	}

	IEnumerator ResetAds(){
		yield return new WaitForSeconds(60);
		GuiTextureSizer (closeGui, 55, 55);
		DontDestroyOnLoad (gameObject);
		string xmlfileUrl2 = "http://ads.example/mobilegames/datagames/bussimulator.xml";
		WWW www = new WWW (xmlfileUrl2);
		yield return www;
		if (www.error == null) {
			XmlDocument xmlDoc = new XmlDocument ();
			xmlDoc.LoadXml(www.text);
			node1 = xmlDoc.SelectNodes("GameName/bannerAdToShow") [0];
			mgName1 = node1.Attributes.GetNamedItem("appName").Value;
			appId1 = node1.Attributes.GetNamedItem("appId").Value;
			comId = node1.Attributes.GetNamedItem("comId").Value;
			shouldUse = node1.Attributes.GetNamedItem("shouldUse").Value;
			if(shouldUse == "true"){
				TakeRandomId();
			}
			node2 = xmlDoc.SelectNodes("GameName/"+packageId) [0];
			shouldShowS = node2 != null ? node2.Attributes.GetNamedItem("shouldShow").Value : "false";
			if(appId1 != packageId && shouldShowS == "true"){
				StartCoroutine (LoadTexture (smallBannerTexture, comImageLink + appId1 + "Banner.jpg"));
			}
		} 
		StartCoroutine (ResetAds ());
	}

	void TakeRandomId(){
		// Integer Range excludes the upper bound, so rand is 1 to 8, and each value picks its
		// numbered appId and comId attributes.
		int rand = UnityEngine.Random.Range (1, 9);
		switch (rand) {
		case 1:
			appId1 = node1.Attributes.GetNamedItem("appId1").Value;
			comId = node1.Attributes.GetNamedItem("comId1").Value;
			break;
		case 2:
			appId1 = node1.Attributes.GetNamedItem("appId2").Value;
			comId = node1.Attributes.GetNamedItem("comId2").Value;
			break;
		case 3:
			appId1 = node1.Attributes.GetNamedItem("appId3").Value;
			comId = node1.Attributes.GetNamedItem("comId3").Value;
			break;
		case 4:
			appId1 = node1.Attributes.GetNamedItem("appId4").Value;
			comId = node1.Attributes.GetNamedItem("comId4").Value;
			break;
		case 5:
			appId1 = node1.Attributes.GetNamedItem("appId5").Value;
			comId = node1.Attributes.GetNamedItem("comId5").Value;
			break;
		case 6:
			appId1 = node1.Attributes.GetNamedItem("appId6").Value;
			comId = node1.Attributes.GetNamedItem("comId6").Value;
			break;
		case 7:
			appId1 = node1.Attributes.GetNamedItem("appId7").Value;
			comId = node1.Attributes.GetNamedItem("comId7").Value;
			break;
		case 8:
			appId1 = node1.Attributes.GetNamedItem("appId8").Value;
			comId = node1.Attributes.GetNamedItem("comId8").Value;
			break;
		default:
			appId1 = node1.Attributes.GetNamedItem("appId1").Value;
			comId = node1.Attributes.GetNamedItem("comId1").Value;
			break;
		}
	}

	void ShowAd(){
		// Slides the object onto the screen with a spring ease, then schedules it to slide out
		// after 15 seconds.
		iTween.MoveTo(transform.gameObject, iTween.Hash("x", 0.78f,"y",0.44f, "time", 0.55, "delay", 0.1,"easetype","spring"));
		StartCoroutine(CloseIn());
	}

	IEnumerator CloseIn (){
		yield return new WaitForSeconds (15);
		iTween.MoveTo(transform.gameObject, iTween.Hash("x", -2, "time", 0.55, "delay", 0.1,"easetype","spring"));
	}

	IEnumerator LoadTexture (GameObject texturename, string imglink) {
		WWW www2 = new WWW (imglink);
		yield return www2;
		if (www2.error == null) {
			DontDestroyOnLoad (texturename);
			// Only after an image arrives is the banner sized to 300 by 300 reference units and
			// the close button shown.
			GuiTextureSizer (smallBannerTexture.GetComponent<GUITexture>(), 300, 300);
			closeGui.gameObject.SetActive(true);
			texturename.GetComponent<GUITexture>().texture = www2.texture;
		}
	}

	void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
	{
		// For example, a 55-unit close button on a 1920-pixel-wide screen becomes 1920 × 55 / 1280
		// = 82.5 pixels wide; the height scales against 800.
		guitextureName.pixelInset = new Rect(0,0, Screen.width * (textureWidth/buildTexPageWidth), 
		                                     Screen.height * (textureHeight/buildTexPageHeight));
	}

	void Update(){
		// Clicks are ignored while the login, more-games or exit objects exist, or while the
		// more-games flag is set.
		if (GameObject.Find ("LoginObj") == null && GameObject.Find ("MoreGameP") == null && GameObject.Find ("ExitPage") == null && MoreGameAction.ismoreGameShowing == false) {
			ButtonClick ();
		}
	}


	void OnLevelWasLoaded(int level){
		// On every scene load except TryAgain, the banner slides off-screen to x = -2.
		if (Application.loadedLevelName != "TryAgain") {
			iTween.MoveTo (transform.gameObject, iTween.Hash ("x", -2, "time", 0.55, "delay", 0.1, "easetype", "spring"));
		}
	}

	void ButtonClick () {
		if (closeGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && closeGui.gameObject.activeInHierarchy == true){
			iTween.MoveTo(transform.gameObject, iTween.Hash("x", -2, "time", 0.55, "delay", 0.1,"easetype","spring"));
		}
		// A click inside the close area never counts as a banner click, even where the two
		// rectangles overlap.
		if(!closeGui.GetScreenRect().Contains(Input.mousePosition)){
			if (smallBannerTexture.GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && 
			    smallBannerTexture.GetComponent<GUITexture>().gameObject.activeInHierarchy == true) {
				Application.OpenURL(comMarketLink+comId+appId1);
			}
		}
	}
}
