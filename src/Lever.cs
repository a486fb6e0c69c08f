using UnityEngine;

public class Lever : MonoBehaviour {
	
	public Camera levercam;
	Quaternion rot;
	RaycastHit hit;
	Ray ray;
	void Update () 
	{
		
		
		if (Input.GetMouseButton (0)) 
		{
			ray = levercam.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit)) 
			{
				// Only a hit on the meter500 collider turns the lever; other hits are ignored.
				if (hit.collider.name == "meter500")
				 {
					Vector3 targetPos = levercam.ScreenToWorldPoint (Input.mousePosition);
					Vector3 fPos = new Vector3 (0, 0, targetPos.y);
					rot = Quaternion.LookRotation (-fPos, (targetPos - transform.position));
					transform.rotation = rot;
				}
			}
		} 
		else if(Input.GetMouseButtonUp(0))
		{
			Debug.Log(transform.eulerAngles.z);

		   // On release the lever snaps to four notches: below 19 goes to 0, 19–42 to 37, 42–67 to
		   // 65, and 67 or more to 86. eulerAngles.z is reported in 0–360, so a small negative
		   // tilt reads near 360 and also goes to 0.
		   if(transform.eulerAngles.z<19 || transform.eulerAngles.z>=180)
		   {
				transform.eulerAngles = new Vector3(0,0,0);	
		   }
		   else if(transform.eulerAngles.z>=19 && transform.eulerAngles.z<42)
		   {
			transform.eulerAngles = new Vector3(0,0,37);
		   }
		   else if(transform.eulerAngles.z>=42 && transform.eulerAngles.z<67)
		   {
			   transform.eulerAngles = new Vector3(0,0,65);
		   }
		   else if(transform.eulerAngles.z>=67)
		   {
			 transform.eulerAngles = new Vector3(0,0,86);
			}
		}
	}
}
