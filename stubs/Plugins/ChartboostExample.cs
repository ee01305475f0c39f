// Stand-in for the Chartboost ad plug-in (an ad service, not rebuilt): logs what it is asked.
using UnityEngine;

public class ChartboostExample : MonoBehaviour
{
	public void CacheChartBoost() { Debug.Log("Chartboost.Cache"); }
	public void ShowChartBoost() { Debug.Log("Chartboost.Show"); }
	void ShowCBigAds() { Debug.Log("Chartboost.ShowCBigAds"); }
}
