using UnityEngine;
using System.Collections;
using System.IO;

public class WhatsUpShare : MonoBehaviour {

	private bool isProcessing = false;
	private AndroidJavaClass jo;
	public GUIText getTexture;
	public Texture2D screenTexture;
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (getTexture.gameObject);
		// Store the screenshot
		byte[] _bytes = screenTexture.EncodeToPNG(); 
		// The file name has one-second resolution, so two saves within the same second write to
		// the same file.
		var path = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		File.WriteAllBytes(path, _bytes); // Write & save the screenshot
			
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + path);
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		// Hands the current activity to the Java share helper. This runs on every Start, so the
		// share begins as soon as the object loads.
		jo = new AndroidJavaClass("com.example.com.galrotor.sharefunda.MainActivity");
		jo.CallStatic("ShareMeClick",new object[]{currentActivity});
	}



	void SpecialShare (){
	}

	public IEnumerator ShareScreenshot()
	{
		// Set processing flag
		isProcessing = true;
		
		// Wait until rendering
		yield return new WaitForEndOfFrame();
		
		// Take screenshot
		byte[] dataToSave = screenTexture.EncodeToPNG();
		
		// Create path to save temporary screenshot
		string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		// The PNG comes from screenTexture, not a fresh capture, after waiting for the end of the
		// frame.
		Debug.Log (destination);
		// Store the screenshot
		File.WriteAllBytes(destination, dataToSave);
		
		// If we are running on a device
		if (!Application.isEditor) {
			// Create the Intent object
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			// In the editor only the file is written and no Android calls are made.
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
			// Call setAction
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			
			// Create abd call parse of the URI class
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			// Receiving apps get this file URI to the persistentDataPath copy as EXTRA_STREAM.
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://"+ destination);
			
			// Say that we intend to share some data: in this case the screenshot
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			
			// Add description (message)
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Play The Best Ball Game https://play.google.com/store/apps/details?id=com.example.dutyarmysniper");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Play The Best Ball Game");
			
			// Say that this needs a type
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			
			// Get the current unity activity
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			
			// Start the activity by sending the intent data
			currentActivity.Call("startActivity", intentObject);
		}
		
		// Hide processing flag
		isProcessing = false;
	}


}
