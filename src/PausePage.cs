using UnityEngine;

/// <summary>
/// Carries no behaviour. GameManger finds the open pause page by this type.
/// </summary>
public class PausePage : MonoBehaviour {
}
