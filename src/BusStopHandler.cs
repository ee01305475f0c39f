/*
 * Handles one bus stop that fires once, when both its front and back trigger points report
 * showMsg. It raises the saved StopPickUp count, fades the screen, starts the player's passenger
 * animation, hides the stop's passengers and swaps the enableObj and disableObj sets. A timed
 * coroutine then restores the passengers and turns off the triggers, awards and saves xpVal, and
 * asks GameManger to check for level completion. Each frame, Update switches StopCam2 on within 15
 * units of the player.
 */
using UnityEngine;
using System.Collections;

public class BusStopHandler : MonoBehaviour {
	
	public OnTriggerPoint frontTrigger;
	public OnTriggerPoint backtrigger;
	
	public Camera stopCam;
	
	
	public GameObject[] passengers;
	
	 private FadeCanvasObj fadeObj;
	 private GameManger gameM;
	 public PassengerHandler thePlayer;
	 
	
	private bool isPickUp;
	public GameObject[] enableObj;
	public GameObject[] disableObj; 
	public int xpVal;
	
	public GameObject StopCam2;
	void Start () {
		gameM = FindObjectOfType<GameManger>();
		fadeObj = FindObjectOfType<FadeCanvasObj>();
		if(FindObjectOfType<PassengerHandler>())
		{
			thePlayer = FindObjectOfType<PassengerHandler>();
		}
		
		

	}
		
	public void CheckTriggerPoints()
	{
		// isPickUp is never reset, so each stop is counted only once.
		if(isPickUp == false )
		if(frontTrigger.showMsg  == true && backtrigger.showMsg == true)
		{
			isPickUp = true;
			// GameManger compares this counter with the number of BusStopHandler objects to decide
			// that the level is complete.
			PlayerPrefs.SetInt("StopPickUp", PlayerPrefs.GetInt("StopPickUp")+1);
			gameM.EnableFadeObj();
			
			FindObjectOfType<PassengerHandler>().StartAnimation();
			DisableAllPassengerOfStop();
			DisableAndEnableStuf();
			StartCoroutine(CheckForLevelComplete());
		}
	}
	
	void DisableAndEnableStuf()
	{
		
		for(int i =0; i<enableObj.Length; i++)
		{
			enableObj[i].SetActive(true);
		}
		
		
		
		for(int i =0; i<disableObj.Length; i++)
		{
			disableObj[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Timeline after pickup: 7.5 s, then the fade is removed and the passengers return; 0.5 s
	/// later the fade is back, the XP popup is shown and the XP is saved; 1 s later the fade is
	/// removed and completion is checked.
	/// </summary>
	IEnumerator CheckForLevelComplete()
	{
		yield return new WaitForSeconds(7.5f);
		gameM.DisableFadeObj();
		EnableAllPassengerOfStop();
	
		yield return new WaitForSeconds(0.5f);
		gameM.EnableFadeObj();
		FindObjectOfType<PassengerHandler>().DisableAllPassenger();
		gameM.ShowGainPoint(xpVal);
		// Each stop's XP adds to the player's saved total.
		PlayerPrefs.SetInt("XP", PlayerPrefs.GetInt("XP") + xpVal);
		if(FindObjectOfType<XPPoints>())
		{
			FindObjectOfType<XPPoints>().SetXP();
		}
		
		yield return new WaitForSeconds(1);
		gameM.DisableFadeObj();
		gameM.CheckForLevelCompleted();
	}
	
	
	public void DisableAllPassengerOfStop()
	{
		for(int i =0 ; i< passengers.Length; i++)
		{
			passengers[i].SetActive(false);
		}
		LoadAudioSound();
		stopCam.gameObject.SetActive(true);
	}
	
	public void HandleStopCam()
	{
		// The player is looked up lazily, and the method returns for that frame even when the
		// lookup succeeds.
		if(thePlayer == null)
		{
			if(FindObjectOfType<PassengerHandler>())
			{
				thePlayer = FindObjectOfType<PassengerHandler>();
			}
			return;
		}
		// The range is inclusive. A player exactly 15 units away turns StopCam2 on, and at 15.1
		// units it is turned off.
		if((transform.position-thePlayer.transform.position).magnitude <=15 )
		{
			if(StopCam2.activeInHierarchy==false)
			{
				StopCam2.SetActive(true);
			}
		}
		else   
		{
			if(StopCam2.activeInHierarchy==true)
			{	
				StopCam2.SetActive(false);
			}
		}
	}
	
	
	void LoadAudioSound()	
	{
		// The stop music plays only when the saved "Sound" setting is "On", at the main camera's
		// position.
		if(PlayerPrefs.GetString("Sound") =="On")
		{
			GameObject loadAudio = Instantiate(Resources.Load("BusStopMusic")) as GameObject;
			loadAudio.transform.position = Camera.main.transform.position; 
		}
	}
	public void EnableAllPassengerOfStop()
	{
		for(int i =0 ; i< passengers.Length; i++)
		{
			passengers[i].SetActive(true);
		}
		// Clearing showMsg and deactivating both triggers keeps the stop from firing again.
		frontTrigger.showMsg = false;
		backtrigger.showMsg = false;
		
		frontTrigger.gameObject.SetActive(false);
		backtrigger.gameObject.SetActive(false);
		
		stopCam.gameObject.SetActive(false);
	}
		
	void Update () {
		HandleStopCam();
	}
}
