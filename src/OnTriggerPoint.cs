using UnityEngine;

/// <summary>
/// One of a bus stop's two trigger points, a child of the stop. showMsg is true while the player's
/// bus is inside, and each entry asks the stop whether both points now hold the bus.
/// </summary>
public class OnTriggerPoint : MonoBehaviour {

	public bool showMsg;

	void OnTriggerEnter(Collider other)
	{
		if(other.GetComponent<PassengerHandler>())
		{
			showMsg = true;
			transform.parent.GetComponent<BusStopHandler>().CheckTriggerPoints();
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.GetComponent<PassengerHandler>())
		{
			showMsg = false;
		}
	}
}
