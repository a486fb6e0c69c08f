/*
 * Shuttles this object between its starting local position and endPoint's local position. It moves
 * at movSpeed units per second and turns toward its travel direction at rotSpeed degrees per
 * second. The direction flips only on exact arrival at either end. With isPingPong, the first
 * child also bobs vertically.
 */
using UnityEngine;

public class MovingObjects : MonoBehaviour 
{
	public Transform endPoint;
	public float movSpeed = 0.5f;
	public float rotSpeed = 100.0f;
	public bool isPingPong;

	Vector3 startPoint;
	Vector3 lookVector;
	Quaternion lookrot;
	bool isEnd;

	void Start () 
	{
		startPoint=transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
	{

		// Exact equality works because MoveTowards lands precisely on its target. endPoint's local
		// position is compared directly, so both transforms need the same parent space.
		if (transform.localPosition == startPoint) 
		{
			lookVector = endPoint.localPosition - startPoint;
			isEnd=false;

		} 
		else if (transform.localPosition == endPoint.localPosition) 
		{
			Debug.Log("reached");
			lookVector = startPoint - endPoint.localPosition;
			isEnd=true;
		}

		if(!isEnd)
		{
			
			lookrot = Quaternion.LookRotation(lookVector);
			transform.localRotation = Quaternion.RotateTowards(transform.localRotation,lookrot,rotSpeed*Time.deltaTime);
			transform.localPosition =Vector3.MoveTowards(transform.localPosition,endPoint.localPosition,movSpeed*Time.deltaTime);		
		}
		else if(isEnd)
		{
			lookrot = Quaternion.LookRotation(lookVector);
			transform.localRotation = Quaternion.RotateTowards(transform.localRotation,lookrot,rotSpeed*Time.deltaTime);
			transform.localPosition = Vector3.MoveTowards(transform.localPosition,startPoint,movSpeed*Time.deltaTime);
		}
		if (isPingPong) 
		{
			// PingPong(Time.time*10, 3) sweeps the child's local y from 0 to 3 and back, taking
			// 0.3 s each way.
			transform.GetChild(0).transform.localPosition = new Vector3(transform.GetChild(0).transform.localPosition.x,Mathf.PingPong(Time.time * 10f,3),transform.GetChild(0).transform.localPosition.z);
		}

	}
	
}
