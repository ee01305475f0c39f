/*
 * Runs one level scene. Start activates the level object chosen by the saved "Level", resets the
 * StopPickUp counter, counts BusStopHandler objects as the stops to visit, and schedules a vehicle
 * spawn and the removal of the fade. Each stop calls CheckForLevelCompleted after its pickup. Once
 * the counter reaches the stop count, an achievement type is stored, and 1 s later the next level
 * is unlocked and the LevelCompleted scene loads. Escape toggles a pause page that freezes
 * Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManger : MonoBehaviour
{
    VehicleMenu theVehicleSpawner;

    public int NoOfStopToGo;
    public GameObject[] levelObj;

    public GameObject fadeObj;
    public GameObject prefGainPoint;
    public GameObject levelFailedPref;
    GameObject levelfailed;
    
    public GameObject prefPausePage;
    public GameObject pauseBtn;
    
	void Start()
    {
		PlayerPrefs.SetString("ComeFrom", "Null");
        LoadLevel();
        // The counter is reset here so each visit to the level starts from 0 pickups.
        ResetPref();
        // This runs after LoadLevel, so the stops of the level just activated are counted;
        // FindObjectsOfType finds only active objects.
        NoOfStopToGo = FindObjectsOfType<BusStopHandler>().Length;
        theVehicleSpawner = FindObjectOfType<VehicleMenu>();
        Invoke("LoadStuff", 0.25f);
        Invoke("DisableFadeObj", 0.5f);
        HideBanner();
        HideGplus();
    }
	void ShowGPlus()
	{
		if(FindObjectOfType<JGplusCaller>())
		{
			FindObjectOfType<JGplusCaller>().ShoweButtons();
		}
	}
	
	void HideGplus()
	{
		if(FindObjectOfType<JGplusCaller>())
		{
			FindObjectOfType<JGplusCaller>().HideButtons();
		}
	}
	
	void ShowBanner()
	{
		if(FindObjectOfType<JAdController>())
		{
			FindObjectOfType<JAdController>().ShowBanner();
		}
	}
	void HideBanner()
	{
		if(FindObjectOfType<JAdController>())
		{
			FindObjectOfType<JAdController>().HideBanner();
		}
	}
	
    void LoadLevel()
	{
		// The saved level is used as the index, so Level 3 activates levelObj[3].
		if(levelObj[PlayerPrefs.GetInt("Level")])
		{
			levelObj[PlayerPrefs.GetInt("Level")].SetActive(true);
		}
    }
	public void DisableFadeObj()
	{	
		fadeObj.SetActive(false);
	}

	public void EnableFadeObj()
	{	
		fadeObj.SetActive(true);
	}

    public void ShowGainPoint(int xpVal)
    {
        GameObject gainpoint = Instantiate(prefGainPoint);
        gainpoint.GetComponent<GainPointPanel>().SetXpText(xpVal +" XP");
    }

    void ResetPref()
    {
        PlayerPrefs.SetInt("StopPickUp", 0);
	}
    
    void LevelFailed()
    {
		// The failure panel is made once and reused, and its entry animation replays on each call.
		if(levelfailed ==null)
		{
        	levelfailed = Instantiate(levelFailedPref);
		}

			JUIAnimation[] tweenPart  = levelfailed.GetComponentsInChildren<JUIAnimation>();
			foreach(JUIAnimation JUIAnimation in tweenPart)
				JUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.EnterNavBar);
			
    }
    public void ShowPausePage()
    {
        // Pausing creates the page, hides the pause button and sets timeScale to 0; calling again
        // restores these and destroys the page.
        if (FindObjectOfType<PausePage>() == null)
        {

            Instantiate(prefPausePage);
			pauseBtn.GetComponent<UnityEngine.UI.Image>().enabled =false;
 			
			Time.timeScale = 0;
        }
        else
        {
			Time.timeScale = 1;
			pauseBtn.GetComponent<UnityEngine.UI.Image>().enabled =true;
            Destroy(FindObjectOfType<PausePage>().gameObject);
        }
    }
	public void CheckForLevelCompleted()
	{
		// The check uses >= rather than ==, so extra pickups still complete the level.
		if(PlayerPrefs.GetInt("StopPickUp") >= NoOfStopToGo )
		{
			StartCoroutine(LevelCompletedByTime());
			
		}
	}
	
	IEnumerator LevelCompletedByTime()
	{
		// The achievement type is stored before the 1 s wait, while the current level is still
		// loaded.
		UnlockAchIfAny();
		yield return new WaitForSeconds(1);	
		// The next level opens, and Home from the completed level returns to level selection.
		PlayerPrefs.SetString("IsLevelLock" + (PlayerPrefs.GetInt("Level") + 1), "false");
		PlayerPrefs.SetString("ComeFrom", "COM");
		Application.LoadLevel("LevelCompleted");

	}
	
	void UnlockAchIfAny()
	{
		// Only levels 1, 2, 3, 10, 15 and 20 set AchType; other levels leave any earlier value in
		// place.
		switch(PlayerPrefs.GetInt("Level"))
		{
		case 1:
			PlayerPrefs.SetString("AchType", "Ach2");
			break;
		case 2:
			PlayerPrefs.SetString("AchType", "Ach3");
			break;
		case 3:
			PlayerPrefs.SetString("AchType", "Ach4");
			break;
		case 10:
			PlayerPrefs.SetString("AchType", "Ach8");
			break;
		case 15:
			PlayerPrefs.SetString("AchType", "Ach9");
			break;
		case 20:
			PlayerPrefs.SetString("AchType", "Ach10");
			break;
		}
	}
	
	public void ResumeGame()
	{
		pauseBtn.GetComponent<UnityEngine.UI.Image>().enabled =true;
	}
	
	void LoadStuff()
	{
		// The spawner is found in Start, and the value 7 is passed to it after the 0.25 s delay.
		theVehicleSpawner.SpawnVehicle(7);
	}
	
	void Update () 
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ShowPausePage();
		}
	}
}
