// Stand-in for the Pushwoosh Android push plug-in (a push service, not rebuilt): logs that it was added.
using UnityEngine;

public class PushNotificationsAndroid : MonoBehaviour
{
	void Awake() { Debug.Log("PushNotificationsAndroid registered"); }
}
