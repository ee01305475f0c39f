using UnityEngine;

/// <summary>
/// A tappable sprite. ButtonEventCaller sends MethodToCall to messageToOther, or to its own object
/// when messageToOther is empty.
/// </summary>
public class JButton : MonoBehaviour {

	public GameObject messageToOther;

	public string MethodToCall;
}
