/*
 * Shows a message on two text meshes and plays enter or exit animations on the JUIAnimation
 * components in its children. ExitPanel starts their exit animation and destroys the panel after
 * 1.25 seconds. UnlockBus closes the panel, then calls PurchaseBus on a BusDetail in the scene if
 * one is found.
 */
using UnityEngine;

public class ToostPanel : MonoBehaviour {

	public TextMesh messageTxt;
	public TextMesh stockMsg;

	void Start () {
	
	}

	public void SetMessage(string msg){
		messageTxt.text = msg;
		stockMsg.text = msg;
	}

	void LoadEffect(){
	}

	void OKAmazingEvent(){
		LoadEffect ();
		ExitPanel ();
	}

	public void ExitPanel(){
		Debug.Log ("ExitPanel");
		JUIAnimation [] animations= GetComponentsInChildren<JUIAnimation> ();
		Debug.Log (animations.Length);
		foreach (JUIAnimation an in animations) {
			an.StartAnimationWithParam (JUIAnimation.AnimationType.ExitNavBar);

		}
		Destroy (this.gameObject,1.25f);

	}
	public void EnterPanel(){
		JUIAnimation [] animations= GetComponentsInChildren<JUIAnimation> ();
		foreach (JUIAnimation an in animations) {
			an.StartAnimationWithParam (JUIAnimation.AnimationType.EnterNavBar);

		}

	}

	void UnlockBus(){
		ExitPanel ();
		if (FindObjectOfType<BusDetail>()) {
			FindObjectOfType<BusDetail> ().PurchaseBus ();

		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
