/*
 * Shows a short XP popup. GameManger.ShowGainPoint sets the text right after instantiating it, and
 * Start runs after that. The coroutine yields once, plays the entry tweens, waits 2 s, plays the
 * exit tweens, and destroys the object 2 s later.
 */
using UnityEngine;
using System.Collections;

public class GainPointPanel : MonoBehaviour {

	public TextMesh xpText;

	public void SetXpText(string s)
	{
		xpText.text = s;
	}
	// Use this for initialization
	void Start () {
		StartCoroutine(PopUpMySelf());
	}
	
	// Update is called once per frame
	void Update () { 

	}
	
	
	IEnumerator PopUpMySelf()
	{
		// A zero wait still yields once before the tweens start.
		yield return new WaitForSeconds(0);
		TweenPage(gameObject);
		yield return new WaitForSeconds(2);
		DeTweenPage(gameObject);
		Destroy(gameObject,2);
	}
	
	void EnterPanelSound()
	{

	}
	
	void TweenPage(GameObject gameObj)
	{
		// The empty EnterPanelSound runs 0.45 s later.
		Invoke("EnterPanelSound", 0.45f);
		JUIAnimation[] tweenPart  = gameObj.GetComponentsInChildren<JUIAnimation>();
		foreach(JUIAnimation JUIAnimation in tweenPart)
		{
			// Each child JUIAnimation is started with all three entry types.
			JUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.EnterNavBar);
			JUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.animatorIn);
			JUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.FadeIn);
		}
	}
	
	void DeTweenPage(GameObject gameObj)
	{
		
		JUIAnimation[] tweenPart  = gameObj.GetComponentsInChildren<JUIAnimation>();
		foreach(JUIAnimation JUIAnimation in tweenPart)
		{
			JUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.ExitNavBar);
			JUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.animatorOut);
			JUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.FadeOut);
		}
	}
}
