// Stand-in for the Google+ button plug-in wrapper (a social service, not rebuilt): logs what it is asked.
using UnityEngine;

public class JGplusCaller : MonoBehaviour
{
	public void CreateGPlusButton(int x, int y) { Debug.Log("JGplusCaller.CreateGPlusButton " + x + "," + y); }
	public void ShoweButtons() { Debug.Log("JGplusCaller.ShoweButtons"); }
	public void HideButtons() { Debug.Log("JGplusCaller.HideButtons"); }
}
