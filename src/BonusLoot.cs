/*
 * Runs a loot button whose state is a count saved in PlayerPrefs under prefString. CheckLootStuff
 * reloads that count and, when it is nonzero, turns on the Animator, shows the price text and
 * plays the parent's entry animation. GainSomethingByTime raises the count to at most 1.
 * ClaimFreeLoot spends it, clears the saved count and starts a coroutine that spawns coins and
 * adds to the value saved under prefPriceToSave. On its last pass the coroutine shows a single
 * toast.
 */
using UnityEngine;
using System.Collections;

public class BonusLoot : MonoBehaviour {

	public Animator animateObj;
	public TextMesh priceMesh;
	public int noOfCoinsToLoad = 5;
	public string textPrice;
	public string prefString;
	
	private bool isShowned;
	
	private int noOfLoot =0;
	
	public int nextLootTime=15;
	public GameObject CoinsAnimationPref;
	public float  timeBetweenLoadCoins ;
	
	private GameObject toastPanel;
	public GameObject toastPanelPref;
	public string prefPriceToSave;
	public string toastAdditionString="";
	// Use this for initialization
	void Start () {
		CheckLootStuff();
	}
	
	void CheckLootStuff()
	{
		noOfLoot = PlayerPrefs.GetInt(prefString);
		// A saved count of 0 means no loot is waiting, so the Animator is switched off.
		if(noOfLoot ==0)
		{
			animateObj.enabled=false;
		}
		else
		{
			animateObj.enabled=true;
			priceMesh.text = textPrice;
			// isShowned is not saved, so the entry animation plays once for each instance of this
			// object. transform.parent must carry a JUIAnimation.
			if(!isShowned)
			{
				transform.parent.GetComponent<JUIAnimation>().StartAnimationWithParam(JUIAnimation.AnimationType.EnterNavBar);
				isShowned = true;
			}
		}
	}
	void GainSomethingByTime()
	{
		// The count is capped at 1: from 0 it goes to 1, and at 1 it stays 1.
		if(noOfLoot <1)
		{
			noOfLoot++;
		}
		PlayerPrefs.SetInt(prefString, noOfLoot);
	
		CheckLootStuff();
	}
	
	void ClaimFreeLoot()
	{
		if(noOfLoot >0)
		{
			noOfLoot--;
			SendMessage("StartNextTime", SendMessageOptions.DontRequireReceiver);
			// The saved count is written as 0 rather than as the decremented value, so the
			// CheckLootStuff call right after reads 0 and switches the Animator off.
			PlayerPrefs.SetInt(prefString, 0);
			StartCoroutine(StartCoinsAnimation());
			CheckLootStuff();
		}
	}
	IEnumerator StartCoinsAnimation()
	{
	
	
		int i =0;
		while(i < noOfCoinsToLoad)
		{
			// The coin prefab is optional here; the rewards below are still added without it.
			if(CoinsAnimationPref)
			{
				GameObject coinObj = Instantiate(CoinsAnimationPref);
				coinObj.SetActive(true);
				coinObj.transform.parent = transform;
				Destroy(coinObj, 0.35f);
			}
			yield return new WaitForSeconds(timeBetweenLoadCoins);
			
			// Each pass adds the current index, not one coin. With noOfCoinsToLoad 5, the saved
			// value grows by 0+1+2+3+4 = 10.
			PlayerPrefs.SetInt(prefPriceToSave, PlayerPrefs.GetInt(prefPriceToSave)+i);
			
			
			// This is true only on the last pass.
			if(i >= (noOfCoinsToLoad-1))
			{
				StartCoroutine(ShowAd("levelsel",0.45f,0.85f));
				ToastMsg("Next Loot Will Be After \n" +nextLootTime+" "+toastAdditionString);
			}
			i++;
		}
		
	}
	
	IEnumerator ShowAd(string at, float xval, float yval)
	{
		yield return new WaitForSeconds(Random.Range(xval,yval));
	
	}
	
	void ToastMsg(string s)
	{
		// A new toast is made only when none exists or the last one has been destroyed.
		if(!toastPanel)
		{
			toastPanel = Instantiate(toastPanelPref);
			JUIAnimation[] tweenPart  = toastPanel.GetComponentsInChildren<JUIAnimation>();
			foreach(JUIAnimation JUIAnimation in tweenPart)
				JUIAnimation.StartAnimationWithParam(JUIAnimation.AnimationType.EnterNavBar);
			
			toastPanel.GetComponent<ToostPanel>().SetMessage(s);
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
