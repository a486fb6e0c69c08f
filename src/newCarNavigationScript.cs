/*
 * Drives a NavMeshAgent around pointsArray in a loop, starting at index 1. It advances to the next
 * point whenever the agent has arrived. Arrival is tested every frame in Update and every 0.3 s in
 * KeepChking, which StartMovingCar starts; both use ChekDistance.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;


[RequireComponent(typeof(NavMeshAgent))]
public class newCarNavigationScript : MonoBehaviour {

	[SerializeField]
	private Transform[] pointsArray;
	NavMeshAgent _navMeshAgent;
	NavMeshObstacle _navMeshObstacle;
	/// <summary>
	/// The first destination is index 1, so pointsArray needs at least two entries.
	/// </summary>
	int counter = 1;

	WaitForSeconds waitTimeToCheckReach = new WaitForSeconds(0.3f);
	WaitForSeconds waitTimeSwitchAgent_Obstacle = new WaitForSeconds(0.5f);

	// Use this for initialization
	void Start () 
	{
		_navMeshAgent = GetComponent<NavMeshAgent>();
		_navMeshObstacle = GetComponent<NavMeshObstacle>();
		_navMeshAgent.enabled = true;
		StartMovingCar ();
	}

	// Update is called once per frame
	void Update () 
	{
		if(ChekDistance())
		{
			// The modulo wraps back to 0 after the last point. For example, with 4 points the
			// order is 1,2,3,0,1.
			counter = (counter + 1) % pointsArray.Length;
			_navMeshAgent.SetDestination(pointsArray[counter].position);
		}
	}


	IEnumerator KeepSwitchingObstacle_Agent()
	{
		while(true)
		{
			_navMeshAgent.enabled = !_navMeshAgent.enabled;
			_navMeshObstacle.enabled = !_navMeshObstacle.enabled;
			yield return waitTimeSwitchAgent_Obstacle;
		}
	}
	IEnumerator KeepChking()
	{
		while(true)
		{
			if(ChekDistance())
			{
				counter = (counter + 1) % pointsArray.Length;
				_navMeshAgent.SetDestination(pointsArray[counter].position);
			}
			yield return waitTimeToCheckReach;
		}
	}

	bool ChekDistance()
	{
		if (!_navMeshAgent.pathPending)
		{
			// Arrival requires that no path is still being computed and that the remaining
			// distance is within stoppingDistance.
			if (_navMeshAgent.remainingDistance <= _navMeshAgent.stoppingDistance)
			{
				// The agent must also still have a path or have come to a full stop.
				if (_navMeshAgent.hasPath || _navMeshAgent.velocity.sqrMagnitude == 0f)
				{
					return true;
				}
			}
		}
		return false;
	}

	void StartMovingCar()
	{
		_navMeshAgent.SetDestination(pointsArray[counter].position);
		StartCoroutine(KeepChking());
	}
}
