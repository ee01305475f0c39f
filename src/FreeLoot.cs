/*
 * Runs a loot button that works like BonusLoot, reading and writing a saved count under
 * prefString. When the count is nonzero it shows msgObj instead of playing a parent animation. It
 * always spawns the coin prefab, and it refreshes any CurrencyPanel after each addition to the
 * prefPriceToSave value. ClaimFreeLoot clears the count, sends "StartNextTime", and runs the coin
 * coroutine, which ends with a single toast.
 */
using UnityEngine;
using System.Collections;

public class FreeLoot : MonoBehaviour {

	public Animator animateObj;
	public TextMesh priceMesh;
	public int noOfCoinsToLoad = 5;
	public string textPrice;
	public string prefString;
	
	public  GameObject msgObj;
	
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
		if(noOfLoot ==0)
		{
			animateObj.enabled=false;
		}
		else
		{
			animateObj.enabled=true;
			priceMesh.text = textPrice;
			// msgObj is optional, and a nonzero count only switches it on; this method never
			// switches it off.
			if(msgObj)
			{
				msgObj.SetActive(true);
			}
		}
	}
	void GainSomethingByTime()
	{
		// The count is capped at 1, so repeated gains still leave a single claim.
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
			// CoinsAnimationPref must be assigned here, since it is instantiated without a check.
			GameObject coinObj = Instantiate(CoinsAnimationPref);
			coinObj.SetActive(true);
			coinObj.transform.parent = transform;
			Destroy(coinObj, 0.35f);
			yield return new WaitForSeconds(timeBetweenLoadCoins);
			
			// Each pass adds the index, so 5 coins add 0+1+2+3+4 = 10 in total.
			PlayerPrefs.SetInt(prefPriceToSave, PlayerPrefs.GetInt(prefPriceToSave)+i);
			// The currency display is refreshed right after each addition, so it shows the running
			// total.
			if(FindObjectOfType<CurrencyPanel>())
			{
				FindObjectOfType<CurrencyPanel>().UpdateCurrency();
			}
			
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
		// At most one toast exists at a time; a new one is made only after the previous one is
		// gone.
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
