/*
 * Tilts this object around its local Z axis while a touch is dragging and the Train's speed
 * component allows it. The angle builds up from horizontal drag and is held within ±85 degrees.
 */
using UnityEngine;

public class InsideViewRotation : MonoBehaviour {

	RaycastHit hit;
	Ray ray;
	public float xSpeed;
	float rotx;
	public Transform Train;
	void Update()
	{
	 if(Input.touchCount>0)
	   {
			if (Input.GetTouch(0).phase == TouchPhase.Moved && Train.GetComponent<speed>().mousemoving) 
			{
		    rotx += Input.GetAxis ("Mouse X") * -xSpeed * Time.deltaTime;
	        rotx = ClampAngle(rotx, -85f, 85f);
		    transform.localRotation = Quaternion.Euler(0f, 0f, rotx);
		    }  
	
      }
    }
	/// <summary>
	/// Wraps the angle by at most one turn of 360, then clamps it, so 400 becomes 40 before the
	/// clamp is applied.
	/// </summary>
	private static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp(angle, min, max);
	}

}
