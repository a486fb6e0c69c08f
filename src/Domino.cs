/*
 * Runs a chain of falling dominoes. Enabling this component tips its body with an impulse torque
 * and a downward velocity. On hitting a DOMINO-tagged object, it untags and disables itself and
 * enables that object's Domino. A DOMINOLast hit ends the chain.
 */
using UnityEngine;

public class Domino : MonoBehaviour {
	private bool Fall;
	void OnEnable () {
		Fall = true;
		GetComponent<Rigidbody>().AddTorque(0,0,-500f,ForceMode.Impulse);
		GetComponent<Rigidbody>().velocity = new Vector3(0,-20f,0f);
	}		
	void OnDisable () {
		Fall = false;
	}
	void OnCollisionEnter (Collision other) {
		if(Fall) {
			if(other.gameObject.tag == "DOMINO") {
				gameObject.tag = "Untagged";
				GetComponent<Domino>().enabled = false;
				other.gameObject.GetComponent<Domino>().enabled = true;
			} else if(other.gameObject.tag == "DOMINOLast") {
				gameObject.tag = "Untagged";
				GetComponent<Domino>().enabled = false;
			}
		}
	}
}
