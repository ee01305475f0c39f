using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashLoader : MonoBehaviour {

	public GUITexture bg;

	// Use this for initialization
	void Start () {
		bg.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
		StartCoroutine (LoadMenu());
		// Reset on every launch, so ComeFrom reads "Null" until a later scene sets it. The menu
		// loads after 4 seconds.
		PlayerPrefs.SetString ("ComeFrom", "Null");
		// Level 1 is open from the start; finishing a level opens the next.
		PlayerPrefs.SetString ("IsLevelLock1", "false");
	}

	IEnumerator LoadMenu(){
		yield return new WaitForSeconds(4f);
		Application.LoadLevel ("Menu");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
