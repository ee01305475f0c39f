// Stand-in for the native local-notification plug-in (a device service, not rebuilt): logs what it is asked.
using UnityEngine;

public class JNotificationNative : MonoBehaviour
{
	public void SetLocalNotification() { Debug.Log("JNotificationNative.SetLocalNotification"); }
}
