/*
 * Handles the train's station markers. The passstop methods stop the train when speed has armed a
 * stop, and the Slow methods arm the slow zone in which speed shows the stop button. Each method
 * records its station in stoppoint or slowpoint; speed reads slowpoint to pick a station camera
 * and clears stoppoint on every speed change.
 */
using UnityEngine;

public class StopTrain : MonoBehaviour {
	public GameObject cam1;
	public GameObject cam2stop1;
	public GameObject cam2stop2;
	public int stoppoint=0;
	public int slowpoint = 0;
	public AudioSource EngineSound;
	public Animator[] wheelController;

	void passstop2(){

		// The numbers do not follow the method names: passstop2 gives 1, passstop4 gives 2,
		// passstop1 gives 3 and passstop3 gives 4. slowbool is cleared either way, so passing a
		// marker ends the slow zone.
		if (GetComponent<speed> ().stopbool) {
			stoppoint = 1;

			Stop ();
		}
		GetComponent<speed> ().slowbool = false;
	}
	void passstop4(){
		
		if (GetComponent<speed> ().stopbool) {
			stoppoint = 2;
			Stop ();
		}
		GetComponent<speed> ().slowbool = false;
	}
	void passstop1(){
		
		if (GetComponent<speed> ().stopbool) {
			stoppoint = 3;
			Stop ();
		}
		GetComponent<speed> ().slowbool = false;
	}
	void passstop3(){
		
		if (GetComponent<speed> ().stopbool) {
			stoppoint = 4;
			Stop ();
		}
		GetComponent<speed> ().slowbool = false;
	}


	//Slow station box
	void Slow1(){
		slowpoint = 1;
		slow ();
	}
	// Slow Station box
	void Slow2(){
		slowpoint = 2;
		slow ();
	}
	void Slow3(){
		slowpoint = 3;
		slow ();
	}
	// Slow Station box
	void Slow4(){
		slowpoint = 4;
		slow ();
	}

	//stop function at station entrance
	void Stop(){
		EngineSound.pitch = 0;
		EngineSound.Pause ();
		
		// Freezes the train animation and the wheels, then sets speed.Play so speed's Update turns
		// the lever camera back on.
		GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed = 0f;
		for (int i = 0; i < wheelController.Length; i++) {
			wheelController [i].speed = 0f;
		}
		transform.GetComponent<speed> ().Play = true;			
	}

	//automatic slow function at station
	void slow(){

		// slowbool set with stopbool clear is the state in which speed's Update shows the stop
		// button.
		GetComponent<speed> ().slowbool = true;
		GetComponent<speed> ().stopbool = false;

	}


}
