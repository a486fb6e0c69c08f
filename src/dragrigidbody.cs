 /*
  * Drags this object with the mouse across a horizontal plane 25 units above its start height.
  * Dragging works only while StopTrain.slowpoint is 1, speed.stopbool is true and the game is
  * unpaused.
  */
 using UnityEngine;

public class dragrigidbody : MonoBehaviour {

	public Camera cam2;
	public float distance = 100;
	RaycastHit hit;
	bool isDrag;
	GameObject dragbody;
	float ypos;
	public GameObject Tracks;
	void Start()
	{ypos = transform.position.y+25;}
	void OnMouseDrag()
	{
		if(Tracks.GetComponent<StopTrain>().slowpoint==1 && Tracks.GetComponent<speed>().stopbool && Time.timeScale==1)
		{
			Debug.Log("drag");
		// distance is the depth in front of cam2 at which the cursor is projected into the world.
		// Only the x and z of that point are used.
		Vector3 cursorpoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance);
		Vector3 cursorPosition = cam2.ScreenToWorldPoint(cursorpoint);
		transform.position = new Vector3(cursorPosition.x,ypos,cursorPosition.z);
		}
		
	}


}
