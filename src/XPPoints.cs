/*
 * Shows the XP saved in PlayerPrefs on this object's Text; SetXP refreshes the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class XPPoints : MonoBehaviour
{
	private Text theXpText;

	private void Start()
	{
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
