/*
 * Draws an immediate-mode GUI button that toggles between the outside camera with the driver and
 * the inside camera, swapping the button texture to match. Positions are written for a 1280×768
 * layout and scaled to the real screen by findRect.
 */
using UnityEngine;
using System;
public class ViewAnimation : MonoBehaviour {
	Ray ray;
	public Camera levercam;
	RaycastHit hit;
	bool outview=false;
	Vector3 lastMousePosition;
	public GameObject Driver;
	public GameObject cam1;
	public GameObject InsideCam;
	public Texture idle;
	public Texture pressed;
	public Texture ViewTexture;
	
	private float originalWidth = 1280;
	private float originalHeight = 768;
	
	
	// Use this for initialization
	void Start () {
		ViewTexture = idle;

	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnGUI(){
		if(GUI.Button (findRect(5,originalHeight-300,180,180),ViewTexture)){
			
			if(!outview){
				Driver.SetActive(false);
				cam1.SetActive(false);
				InsideCam.SetActive(true);
				outview=true;
				ViewTexture = pressed;
				GC.Collect();
			}
			else if(outview){
				Driver.SetActive(true);
				cam1.SetActive(true);
				InsideCam.SetActive(false);
				outview=false;
				ViewTexture = idle;
				GC.Collect();
			}
		}
		
	}
	/// <summary>
	/// Width and height are scaled separately, so the button stretches when the aspect ratio
	/// differs; on a 1920×1152 screen, (5, 468, 180, 180) becomes (7.5, 702, 270, 270).
	/// </summary>
	Rect findRect ( float actualX, float actualY, float actualWidth, float actualHeight ) {
		float width = Screen.width * actualWidth / originalWidth;
		float height = Screen.height * actualHeight / originalHeight;
		float x = Screen.width * actualX / originalWidth;
		float y = Screen.height * actualY / originalHeight;
		return new Rect( x, y, width, height );
	}
}
