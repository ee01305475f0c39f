// Stand-in for the maker's cross-promotion pages (a service of the maker's, not rebuilt): logs what
// it is asked; the exit page is where the player confirms leaving, so it ends the game.
using UnityEngine;

public class MoreGameAction : MonoBehaviour
{
	public static bool ismoreGameShowing;

	void Awake() { DontDestroyOnLoad(gameObject); }

	public void OpenMoreGame() { Debug.Log("MoreGameAction.OpenMoreGame"); }

	public void ShowExitPageByOther()
	{
		Debug.Log("MoreGameAction.ShowExitPageByOther");
		Application.Quit();
	}
}
