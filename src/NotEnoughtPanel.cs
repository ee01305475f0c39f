using UnityEngine;

/// <summary>
/// Popup shown when the player lacks the coins or diamonds for a purchase: what is short, its cost
/// and what the player has.
/// </summary>
public class NotEnoughtPanel : PopupPanel {

	public TextMesh titleTxt;

	public TextMesh messageTxt;

	public TextMesh priceTxt;

	public TextMesh availTxt;

	public void SetMessage(string title, string msg, string price, string avail)
	{
		titleTxt.text = title;
		messageTxt.text = msg;
		priceTxt.text = price;
		availTxt.text = avail;
	}
}
