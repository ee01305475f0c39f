using UnityEngine;

/// <summary>
/// Carries no behaviour. BusStopHandler locates this object by its type.
/// </summary>
public class FadeCanvasObj : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
	}
		
}
