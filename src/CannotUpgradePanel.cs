/*
 * Shows a message and a bus cost in TextMeshes and animates in and out through its JUIAnimation
 * children. ExitPanel destroys the panel 1.25 s after its exit animation starts. UnlockBus closes
 * the panel and then calls BusDetail.PurchaseBus.
 */
using UnityEngine;

public class CannotUpgradePanel : MonoBehaviour {

	public TextMesh messageTxt;

	public TextMesh stockMsg;
	
	public TextMesh busCostTxt;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	public void SetMessage(string msg, string busCost)
	{
		
		messageTxt.text = msg;
		// The same message goes to both text fields.
		stockMsg.text = msg;
	
		busCostTxt.text = busCost;

	}
	
	
	void LoadEffect()
	{
	}
	void OKAmazingEvent()
	{
		LoadEffect();
		ExitPanel();
	}
	

	public void ExitPanel()
	{
		Debug.Log("ExitPanel");
		JUIAnimation[] tweenPart  = transform.GetComponentsInChildren<JUIAnimation>();
		Debug.Log(tweenPart.Length);
		foreach(JUIAnimation JUIAnimation in tweenPart)
			JUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.ExitNavBar);
		// The delay gives the exit animation time to play before the panel is removed.
		Destroy(gameObject, 1.25f);
	}
	
	public void EnterPanel()
	{
		JUIAnimation[] tweenPart  = transform.GetComponentsInChildren<JUIAnimation>();
		foreach(JUIAnimation JUIAnimation in tweenPart)
			JUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.EnterNavBar);
	}
	void UnlockBus()
	{
		ExitPanel();
		if(FindObjectOfType<BusDetail>())
		{
			FindObjectOfType<BusDetail>().PurchaseBus();
		}
	}
	
	
	// Update is called once per frame
	void Update () 
	{
			
	}
}
