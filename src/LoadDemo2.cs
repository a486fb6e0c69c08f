using UnityEngine;

public class LoadDemo2 : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// Loads scene index 1 at once, so this scene only forwards.
		Application.LoadLevel(1);
	}
	
}
