// Stand-in for the AdColony video ad SDK (an ad service, not rebuilt): a configured zone always
// has a video, and showing one finishes it at once.
using System;
using System.Linq;
using UnityEngine;

public static class AdColony
{
	public static Action<bool> OnVideoFinished;
	public static Action<bool, string, int> OnV4VCResult;
	static string[] zones = new string[0];

	public static void Configure(string version, string appId, params string[] zoneIds)
	{
		Debug.Log("AdColony.Configure " + appId + " " + string.Join(",", zoneIds));
		zones = zoneIds;
	}

	public static bool IsVideoAvailable(string zoneId) => zones.Contains(zoneId);

	public static bool IsV4VCAvailable(string zoneId) => zones.Contains(zoneId);

	public static void ShowVideoAd(string zoneId)
	{
		Debug.Log("AdColony.ShowVideoAd " + zoneId);
		OnVideoFinished?.Invoke(true);
	}

	public static void OfferV4VC(bool postPopup, string zoneId) => ShowV4VC(postPopup, zoneId);

	public static void ShowV4VC(bool postPopup, string zoneId)
	{
		Debug.Log("AdColony.ShowV4VC " + zoneId);
		OnV4VCResult?.Invoke(true, zoneId, 1);
	}
}
