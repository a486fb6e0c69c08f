/*
 * Balloon1_Stop sets the attached Animator's Fly parameter to false.
 */
using UnityEngine;

public class StopBalloon : MonoBehaviour {

	void Balloon1_Stop()
	{
		GetComponent<Animator>().SetBool("Fly",false);
	}
}
