/*
 * Steers a navigation agent through a looping list of waypoints, moving on to the next one
 * whenever it comes within two units of the current one.
 */
using UnityEngine;

public class AICarMe : MonoBehaviour {

	private NavMeshAgent theAgent;
	private Vector3 lastPosition;
	public string name;
	public GameObject targetObj;
	public GameObject[] pointsToLoop;
	int countAs = 0;

	void Awake(){
		theAgent = GetComponent<NavMeshAgent> ();
		targetObj = pointsToLoop[0];
	}
	// Use this for initialization
	void Start () {
		lastPosition = new Vector3 (transform.position.x, transform.position.y, transform.position.z + 1000);
	}
	
	// Update is called once per frame
	void Update () {
		if ( theAgent && theAgent.isActiveAndEnabled)  {
			theAgent.SetDestination (targetObj.transform.position);
		}

		if (theAgent.remainingDistance <= 2f && theAgent.isActiveAndEnabled) {
			countAs++;
			// Wraps the index: with four points, 3 becomes 4, which equals the length, so it
			// resets to 0.
			if(countAs >= pointsToLoop.Length){
				countAs = 0;
			}
			targetObj = pointsToLoop[countAs];
		}

	}
}
