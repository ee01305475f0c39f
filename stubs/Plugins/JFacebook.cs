// Stand-in for the Facebook sharing wrapper (a social service, not rebuilt): the post is done at
// once and answers the game's callback, and the object is kept across scenes.
using UnityEngine;

public class JFacebook : MonoBehaviour
{
	void Awake() { DontDestroyOnLoad(gameObject); }

	public void PostMsgForBus()
	{
		Debug.Log("JFacebook.PostMsgForBus");
		if (FindObjectOfType<UIROOT>())
			FindObjectOfType<UIROOT>().OnCallBackBusUnlock();
	}
}
