/*
 * Each frame, pins this object to a fixed screen x equal to Screen.width - texture width × offset
 * / size, keeping its screen y and depth. For example, 1280 - 256×1/2 = 1152.
 */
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

		float screenX = Screen.width - (spritetexture.width * offset / size);  
		Vector3 screenPos = cam.WorldToScreenPoint (transform.position);
		transform.position = cam.ScreenToWorldPoint (new Vector3 (screenX, screenPos.y, screenPos.z));


	}

}
