/*
 * Runs a passenger that boards at stop 1 and leaves at stop 2. Taps set the Pick or Drop flags,
 * and Update then steps through a chain of walk and turn waypoints. While the passenger walks,
 * speed.Play is set false, and it is set true again once the passenger is seated or walking away.
 * Start looks up the bogie, the tracks and the dialogue balloon by name.
 */
using UnityEngine;
using System.Collections;

public class Passenger2 : MonoBehaviour 
{
	
	Transform PassBogie;
	Transform traintrack;
	public bool Pick = false;
	bool Drop = false;
	bool done = false;
	RaycastHit hit;
	Ray ray;
	bool rot1 = false, rot2 = false;
	bool trans1 = false, trans2 = false;
	bool animcheer = false;
	GameObject DialogueText;

	void Start () 

	{
		PassBogie = GameObject.Find ("Torus_002").transform;
		traintrack = GameObject.Find("tracks").transform;
		DialogueText = GameObject.Find ("Talk-Ballon500");
	}

	void Update () 
	{

		// Each stage is entered when the previous stage's target is matched exactly. MoveTowards
		// and RotateTowards return the target once it is within one step, so several stages can
		// follow one another in a single frame.
		if (!done) {
			if (Pick && !Drop) 
			{
				GetComponent<Animation> ()["Walk"].speed = 1.2f;
				GetComponent<Animation> ().Play ("Walk", PlayMode.StopAll);
				traintrack.GetComponent<speed> ().Play = false;


				// trans1 stops this first leg once it is reached. Without it, this line would pull
				// the passenger back while the next leg moves them away.
				if (!trans1) {
					transform.position = Vector3.MoveTowards (transform.position, new Vector3 (1913.8f, transform.position.y, 597.41f), 8 * Time.deltaTime);
				}

				// The target uses the current y, so only x and z must match.
				if (transform.position == new Vector3 (1913.8f, transform.position.y, 597.41f)) {
					trans1 = true;
					transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.Euler (0, 90, 0), 250 * Time.deltaTime);
				}

				if (transform.rotation == Quaternion.Euler (0, 90, 0)) {
					transform.position = Vector3.MoveTowards (transform.position, new Vector3 (1922.57f, transform.position.y, 597.41f), 5 * Time.deltaTime);
				}

				if (transform.position == new Vector3 (1922.57f, transform.position.y, 597.41f)) {
					transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.Euler (0, -90, 0), 250 * Time.deltaTime);
				}

				// Parenting to the bogie makes the seated passenger ride with the train. done ends
				// the boarding steps.
				if (transform.rotation == Quaternion.Euler (0, -90, 0)) {
					GetComponent<Animation> ().Play ("Idle", PlayMode.StopAll);
					transform.parent = PassBogie;
					done = true;
					traintrack.GetComponent<speed> ().Play = true;
				}
			} else if (Drop) {

				// trans2 works like trans1: it keeps the first exit leg from running again once it
				// has been reached.
				if (!trans2) {	
					traintrack.GetComponent<speed> ().Play = false;
					GetComponent<Animation> ()["Walk"].speed = 1.2f;
					GetComponent<Animation> ().Play ("Walk", PlayMode.StopAll);
					transform.position = Vector3.MoveTowards (transform.position, new Vector3 (553.93f, transform.position.y, 946.26f), 8 * Time.deltaTime);
				}
				
				if (transform.position == new Vector3 (553.93f, transform.position.y, 946.26f)) {
					trans2 = true;
					transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.Euler (new Vector3 (0, -90, 0)), 250 * Time.deltaTime);
				}
				
				if (transform.rotation == Quaternion.Euler (new Vector3 (0, -90, 0))) {
					transform.position = Vector3.MoveTowards (transform.position, new Vector3 (530.87f, transform.position.y, 946.72f), 8 * Time.deltaTime);
				}
				
				// animcheer makes Cheer start only once. Because its wrap mode is Once, IsPlaying
				// later turns false.
				if (!animcheer) {
					if (transform.position == new Vector3 (530.87f, transform.position.y, 946.72f)) {
						
						GetComponent<Animation> ()["Cheer"].speed = 1f;
						GetComponent<Animation> () ["Cheer"].wrapMode = WrapMode.Once;
						GetComponent<Animation> ().Play ("Cheer", PlayMode.StopAll);
						animcheer = true;
						 
					}
				}

				if (animcheer) {
					Debug.Log("cheer finished");
					// After the cheer ends, the passenger walks again and turns to face 180.
					if (!GetComponent<Animation> ().IsPlaying ("Cheer")) {
						GetComponent<Animation> ()["Walk"].speed = 1.2f;
						GetComponent<Animation> ().Play ("Walk", PlayMode.StopAll);
						transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.Euler (new Vector3 (0, 180, 0)), 250 * Time.deltaTime);
					}

				}

				// The train is released as soon as the passenger faces away, while they are still
				// walking off.
				if (transform.rotation == Quaternion.Euler (new Vector3 (0, 180, 0))) {
					traintrack.GetComponent<speed> ().Play = true;
					
					transform.position = Vector3.MoveTowards (transform.position, new Vector3 (530.9f, transform.position.y, 866.1f), 8 * Time.deltaTime);
				}

				if (transform.position == new Vector3 (530.9f, transform.position.y, 866.1f)) {
					
					// Destroy takes effect at the end of the frame, so the flag updates below
					// still run.
					Destroy (transform.gameObject);
					done = true;
					Drop = false;
				}
			} 
		}
		
		// Taps are read only while speed.Play is true, which means not during a walk, since the
		// walk steps set Play false.
		if(traintrack.GetComponent<StopTrain>().stoppoint==1) 
		{
			if(traintrack.GetComponent<speed>().Play)
			{
				if (Input.GetMouseButtonDown (0)) 
				{
					ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					if (Physics.Raycast (ray, out hit) && hit.collider.gameObject.tag == "Passenger2") 
					{
						// A tap on a passenger who has already boarded shows the dialogue balloon
						// instead of starting boarding again.
						if(Pick) {
							StartCoroutine(Text());
						}
						else if(!Pick){
							Pick = true;
						}
					}
				}
				
			}
	    }
	else if(traintrack.GetComponent<StopTrain>().stoppoint==2)
		{
			if(traintrack.GetComponent<speed>().Play)
			{
				if (Input.GetMouseButtonDown (0)) 
				{
					ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					if (Physics.Raycast (ray, out hit) && hit.collider.gameObject.tag == "Passenger2") 
					{
						// Unparenting from the bogie is followed by a fixed world scale: 6 for
						// names starting with Woman or Man, and 7 for all others.
						transform.parent = null;

						if(transform.name.StartsWith("Woman") || transform.name.StartsWith("Man")) {
							transform.localScale = new Vector3(6,6,6);
						} else {
							transform.localScale = new Vector3(7,7,7);
						}
						

						if(Drop) {
							Debug.Log("I dont want to get into the train");
						} else if(!Drop){
							// Clearing done restarts the step machine, and clearing Pick routes it
							// to the exit branch.
							Drop = true;
							Pick = false;
							done = false;
						}
					}
				}
			}
		}
	}

	
	/// <summary>
	/// Shows the balloon sprite and its PassengerDialogue mesh for 1.5 seconds, then hides them.
	/// Each tap starts its own coroutine.
	/// </summary>
	IEnumerator Text() 
	{
		
		DialogueText.GetComponent<SpriteRenderer> ().enabled = true;
		DialogueText.transform.Find ("PassengerDialogue").GetComponent<MeshRenderer> ().enabled = true;
		yield return new WaitForSeconds (1.5f);
		DialogueText.GetComponent<SpriteRenderer> ().enabled = false;
		DialogueText.transform.Find ("PassengerDialogue").GetComponent<MeshRenderer> ().enabled = false;
	}
}
