/*
 * Orbits a camera around a target. On the first run it makes an automatic spin. After that it
 * follows single-touch drags using the mouse axes, with the pitch clamped. Both modes run only
 * while Time.timeScale is 1.
 */
using UnityEngine;

public class MouseRotating : MonoBehaviour {
		
		public Transform target;
	    public Transform Train;
		public float distance = 10f;
		
		public float xSpeed = 250f;
		public float ySpeed = 120f; 
		
		public float yMinLimit = -20f;
		public float yMaxLimit = 80f;
		
		public float x = 0f;
		private float y = 0f;
		public bool isFirstTime = true;
		public bool rotFirstTime = false;
	    public bool canleverRot  = true;

		void Start () 
		{
			Vector3 angles = transform.eulerAngles;
			x = angles.y; 
			y = angles.x;
			
			// Freezing rotation keeps the physics engine from turning the camera against the
			// angles set here.
			if (GetComponent<Rigidbody>())
				GetComponent<Rigidbody>().freezeRotation = true;
		}
		
		void LateUpdate () 
		{
		if(isFirstTime && rotFirstTime && Time.timeScale==1) 
		{
		   // The intro runs only when both flags are set. RotAnim clears both flags when it ends,
		   // which switches control to touch dragging.
		   RotAnim();
		}

    else if(!isFirstTime && !rotFirstTime && Time.timeScale==1)
	    {
		 if (Input.touchCount == 1 && Train.GetComponent<speed>().canRotate && Time.timeScale==1)
		 {
		   if (Input.GetTouch(0).phase == TouchPhase.Moved)
		   {
			  
				Rotate();
		   }
		 else
			 canleverRot = true;
		 
		 }

		}
}

      void RotAnim()
	  {
		     if(x<=358)
		     {
		   	  // Yaw advances 40 degrees per second. Starting from 0, the spin takes about 358/40 ≈
		   	  // 9 seconds, with the camera 20 units up and distance units behind the target.
		   	  x+=40*Time.deltaTime; 
		   	  Quaternion rotation = Quaternion.Euler(0, x, 0);
      	      Vector3 position = rotation * new Vector3(0f, 20, -distance) + target.position;
	          transform.position = position;
	          transform.rotation = rotation;
		      }
		    else
		      {
				  rotFirstTime=false;
				  isFirstTime=false;
			  }
	  }

	   void Rotate()
	   {
		
		    // canleverRot is false while a drag is rotating the camera. It is set back to true
		    // when a single touch is present but not moving.
		    canleverRot = false;
			x += Input.GetAxis ("Mouse X") * xSpeed * 0.02f;
			y -= Input.GetAxis ("Mouse Y") * ySpeed * 0.02f;

			// Pitch is limited to the range from -20 to 80 by default. Yaw is never clamped.
			y = ClampAngle (y, yMinLimit, yMaxLimit);

			Quaternion rotation = Quaternion.Euler (y, x, 0);
			Vector3 position = rotation * new Vector3 (0.0f, 0.0f, -distance) + target.position;

			transform.rotation = rotation;
			transform.position = position;
			
	 }
		
		 static float ClampAngle (float angle, float min, float max)
		{
			if (angle < -360F)
				angle += 360F;
			if (angle > 360F)
				angle -= 360F;
			return Mathf.Clamp (angle, min, max);
		}
		
		
}
