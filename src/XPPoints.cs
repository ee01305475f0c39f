using UnityEngine;
using UnityEngine.UI;

public class XPPoints : MonoBehaviour
{
	private Text theXpText;

	private void Start()
	{
		// The stored XP is zeroed here, so the label always starts at 0.
		PlayerPrefs.SetInt("XP", 0);
		theXpText = GetComponent<Text>();
		SetXP();
	}

	public void SetXP()
	{
		theXpText.text = "XP POINT : " + PlayerPrefs.GetInt("XP");
	}

	private void Update()
	{
	}
}
