/*
 * Handles 2D sprite buttons through a raycast at the mouse position each frame. A press on a
 * collider marks it as the current button, tints its sprite or enlarges it, and dispatches the
 * JButton's MethodToCall by SendMessage. The call goes to messageToOther if set, or else to this
 * object's own components, which include RetryLevel, Home, Sound and Music. A release restores the
 * button's look. Release handling runs before press handling in the same frame. A press on a
 * "LevelBtn" stores the button's name as the level number.
 */
using UnityEngine;

public class ButtonEventCaller : MonoBehaviour
{

	private Vector3 defaultScale;
	private Vector3 clickScale;
	private Color defaultColor;
	private Color clickColor;
	public Camera cam;
	private GameObject currentButton;
	private bool buttonState;

	void Start()
	{
		defaultColor =  new Color(1,1,1,1);
		clickColor = new Color(1,1,0.5f,0.5f); 
	}

	void Update () 
	{
		Check2DCollisionButton();
	}
	
	void Check2DCollisionButton()
	{
		// A zero direction makes the ray a point test, hitting whatever collider lies under the
		// cursor.
		RaycastHit2D hit = Physics2D.Raycast(cam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
		
		if(Input.GetMouseButtonUp(0) )
		{
			buttonState = false;
			if(currentButton)
			{
				if(currentButton.transform.GetComponent<SpriteRenderer>())
					currentButton.transform.GetComponent<SpriteRenderer>().color = defaultColor;
				else
					currentButton.transform.localScale = defaultScale;

				currentButton =null;
			}
		}
		
		// buttonState blocks a second press until the mouse button is released.
		if(hit.collider != null && Input.GetMouseButtonDown(0) && !buttonState)
		{
			buttonState=true;
			currentButton = hit.collider.gameObject;
			GameObject currentMessageObject = null;
			
			// Every collider the press can hit must carry a JButton, since its fields are read
			// here without a check.
			if(hit.collider.transform.gameObject.GetComponent<JButton>().messageToOther)
			{
				currentMessageObject = hit.collider.transform.gameObject.GetComponent<JButton>().messageToOther;
			}
			
			if(currentButton.transform.GetComponent<SpriteRenderer>())
			{
				currentButton.transform.GetComponent<SpriteRenderer>().color = clickColor;
				
			}else
			{
				// The scale is captured at press time so the release can restore it. For example,
				// (1,1,1) grows to (1.1,1.1,1.1) and later returns to (1,1,1).
				defaultScale = new Vector3(currentButton.transform.localScale.x, currentButton.transform.localScale.y, currentButton.transform.localScale.z);
				clickScale = new Vector3(defaultScale.x+0.1f, defaultScale.y+0.1f, defaultScale.z+0.1f);
				currentButton.transform.localScale = clickScale;
			}
			
			if(currentMessageObject)
			{
				hit.collider.transform.gameObject.GetComponent<JButton>().messageToOther.SendMessage(hit.collider.transform.gameObject.GetComponent<JButton>().MethodToCall, SendMessageOptions.DontRequireReceiver);
			}else
			{
				
				SendMessage(hit.collider.transform.gameObject.GetComponent<JButton>().MethodToCall, SendMessageOptions.DontRequireReceiver);
			}
			
			if(hit.collider.tag=="LevelBtn")
			{
				// The button's object name must be a whole number such as "4"; int.Parse throws on
				// any other name.
				PlayerPrefs.SetInt("Level", int.Parse(hit.collider.name));
				if(FindObjectOfType<UIROOT>())
				{
					FindObjectOfType<UIROOT>().TweenBusSelection();

				}
			}
		}
	}

	void ShareForAchivement()
	{

	}
	
	void RetryLevel()
	{
		// Volume and time scale are restored before reloading, because the pause page sets
		// Time.timeScale to 0.
		AudioListener.volume=1;
		Time.timeScale =1;
		HideBanner();
		Application.LoadLevel(Application.loadedLevel);
	}
	void Home()
	{
		AudioListener.volume=1;
		Time.timeScale =1;
		HideBanner();
		
		Application.LoadLevel("Menu");
	}
	
	void HideBanner()
	{
	}
	// Each settings switch turns its value between "On" and "Off".
	void Sound()
	{
		// Any stored value other than "On" becomes "On".
		PlayerPrefs.SetString("Sound", PlayerPrefs.GetString("Sound") == "On" ? "Off" : "On");
	}

	void Music()
	{
		PlayerPrefs.SetString("Music", PlayerPrefs.GetString("Music") == "On" ? "Off" : "On");
		if(FindObjectOfType<UIROOT>())
		{
			FindObjectOfType<UIROOT>().OFFMusic();
		}
	}
}
