using UnityEngine;

public class NTP : MonoBehaviour {

	
	public Texture2D spritetexture;
	public Camera cam;
	public int size;
	public float offset;
	void Start () 
	{

	}
	
	void Update () 
	{

		// Depth and screen height are kept; only screen x moves, to an inset from the right edge.
		float width = Screen.width - (spritetexture.width * offset / size);  
		Vector3 temp = cam.WorldToScreenPoint (transform.position);
		Vector3 temp1 = cam.ScreenToWorldPoint (new Vector3 (width, temp.y, temp.z));
		transform.position = temp1;


	}

}
