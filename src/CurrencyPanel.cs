using UnityEngine;

public class CurrencyPanel : MonoBehaviour {
	
	public TextMesh coinsText;
	public TextMesh gemsText;
	
	// Use this for initialization
	void Start () {
		UpdateCurrency();
	}
	
	/// <summary>
	/// Missing keys show 0. Call this after any coin or gem change.
	/// </summary>
	public void UpdateCurrency()
	{
		coinsText.text = PlayerPrefs.GetInt("Coins").ToString();
		gemsText.text = PlayerPrefs.GetInt("Gems").ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
