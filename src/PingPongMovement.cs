/*
 * Walks this object through endPoint's children as waypoints in child order, wrapping to the first
 * after the last. It turns toward the next waypoint while moving at movSpeed. Arrival is detected
 * by exact position equality, which MoveTowards reaches exactly. With isPingPong, the first child
 * bobs between local y 0 and 3.
 */
using UnityEngine;

public class PingPongMovement : MonoBehaviour 
{
	public Transform endPoint;
	public float movSpeed = 0.5f;
	public float rotSpeed = 100.0f;
	public bool isPingPong;

	bool isMoving=true;
	Vector3 startPoint;
	Vector3 lookVector;
	Quaternion lookrot;
	bool isReturning;
	int waypoints_length;
	int i;

	void Start () 
	{
		// endPoint needs at least two children. Since i starts at 0, the first heading points from
		// child 0 to child 1, even though the first target is child 0.
		lookVector=endPoint.GetChild(i+1).localPosition - endPoint.GetChild(i).localPosition;
		waypoints_length=endPoint.childCount;
	}
	
	// Update is called once per frame
	void Update () 
	{

		if(isMoving)
		{
			
			lookrot = Quaternion.LookRotation(lookVector);
			transform.localRotation = Quaternion.RotateTowards(transform.localRotation,lookrot,rotSpeed*Time.deltaTime);
			transform.localPosition =Vector3.MoveTowards(transform.localPosition,endPoint.GetChild(i).localPosition,movSpeed*Time.deltaTime);		
		}

		if (transform.localPosition == endPoint.GetChild(i).localPosition) 
		{			
			isMoving=false;
			// The last index is waypoints_length-1; after it, i wraps to 0. For example, with 3
			// children the targets run 0,1,2,0,1.
			if(i!=waypoints_length-1)
			{
				i=i+1;
				lookVector=endPoint.GetChild(i).localPosition - transform.localPosition;
				isMoving=true;
			}
			else
			{
				i=0;
				lookVector=endPoint.GetChild(i).localPosition - transform.localPosition;
				isMoving=true;
			}
		} 
		if (isPingPong) 
		{
			transform.GetChild(0).transform.localPosition = new Vector3(transform.GetChild(0).transform.localPosition.x,Mathf.PingPong(Time.time * 10f,3),transform.GetChild(0).transform.localPosition.z);
		}

	}
	
}
