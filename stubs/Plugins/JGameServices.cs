// Stand-in for the Google Play Games wrapper (sign-in, achievements, leaderboard; not rebuilt):
// logs what it is asked, and is kept across scenes as the service's object is.
using UnityEngine;

public class JGameServices : MonoBehaviour
{
	void Awake() { DontDestroyOnLoad(gameObject); }
	public void SignIn() { Debug.Log("JGameServices.SignIn"); }
	public void showAchievementsUI() { Debug.Log("JGameServices.showAchievementsUI"); }
	public void showLeaderBoard() { Debug.Log("JGameServices.showLeaderBoard"); }
	public void UnlockForRating() { Debug.Log("JGameServices.UnlockForRating"); }
}
