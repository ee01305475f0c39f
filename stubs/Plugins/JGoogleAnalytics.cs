// Stand-in for the Google Analytics plug-in wrapper (an analytics service, not rebuilt): logs what it is asked.
using UnityEngine;

public class JGoogleAnalytics : MonoBehaviour
{
	public void SendView(string screen) { Debug.Log("JGoogleAnalytics.SendView " + screen); }
	public void SetKey(string key, string value) { Debug.Log("JGoogleAnalytics.SetKey " + key + "=" + value); }
	public void SendEvent(string category, string action, string label) { Debug.Log("JGoogleAnalytics.SendEvent " + category + " " + action + " " + label); }
}
