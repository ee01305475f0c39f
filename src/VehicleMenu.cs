using UnityEngine;

/// <summary>
/// Puts the player's vehicle into the level at the spawn point.
/// </summary>
public class VehicleMenu : MonoBehaviour {

	public GameObject[] vehicles;

	public Transform spawnPoint;

	public void SpawnVehicle(int vehicleNo)
	{
		GameObject vehicle = Instantiate(vehicles[vehicleNo]);
		vehicle.transform.position = spawnPoint.position;
	}
}
