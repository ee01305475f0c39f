using UnityEngine;

/// <summary>
/// The passengers on the player's bus. They show while a stop's passengers board and hide after.
/// </summary>
public class PassengerHandler : MonoBehaviour {

	public GameObject[] passengers;

	public void StartAnimation()
	{
		for(int i =0 ; i< passengers.Length; i++)
		{
			passengers[i].SetActive(true);
		}
	}

	public void DisableAllPassenger()
	{
		for(int i =0 ; i< passengers.Length; i++)
		{
			passengers[i].SetActive(false);
		}
	}
}
