using UnityEngine;

/// <summary>
/// A popup that the player can close: its parts slide out and it is removed.
/// </summary>
public class PopupPanel : MonoBehaviour {

	public void ExitPanel()
	{
		JUIAnimation[] tweenPart  = transform.GetComponentsInChildren<JUIAnimation>();
		foreach(JUIAnimation JUIAnimation in tweenPart)
			JUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.ExitNavBar);
		// The 1.25 s delay lets the exit animation play before removal.
		Destroy(gameObject, 1.25f);
	}
}
