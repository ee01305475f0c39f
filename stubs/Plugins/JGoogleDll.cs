// Stand-in for the AdMob plug-in wrapper (an ad service, not rebuilt): logs what it is asked.
using UnityEngine;

public class JGoogleDll : MonoBehaviour
{
	public void StartInterstitialAd() { Debug.Log("JGoogleDll.StartInterstitialAd"); }
	public void LoadInterstitialAd() { Debug.Log("JGoogleDll.LoadInterstitialAd"); }
	public void ShowInterstitialAd() { Debug.Log("JGoogleDll.ShowInterstitialAd"); }
	public void CreateBannerUpperCneter() { Debug.Log("JGoogleDll.CreateBannerUpperCneter"); }
	public void B1Hide() { Debug.Log("JGoogleDll.B1Hide"); }
	public void B1Show() { Debug.Log("JGoogleDll.B1Show"); }
}
