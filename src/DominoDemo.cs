/*
 * Each Fire1 press applies a force of 500 along this object's up direction, at a world point 5
 * units above its position.
 */
using UnityEngine;

public class DominoDemo : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	
	void Update () {
		if(Input.GetButtonDown("Fire1")) {
			GetComponent<Rigidbody>().AddForceAtPosition(transform.up * 500, transform.position + new Vector3(0,5,0)); 
		}		
	}
}
