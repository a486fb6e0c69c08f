/*
 * Turns this object to a fixed target rotation after RotObj and back to a saved rotation after
 * ResetObj. During the forward turn it plays an optional particle system. Objects tagged Rainbow
 * target a 90 degree yaw. Objects tagged Ring target a 270 degree pitch, keep their yaw and roll,
 * and play their AudioSource on arrival.
 */
using UnityEngine;

public class RotElements : MonoBehaviour {

	public float rotSpeed = 100;

	public bool StartRot;
	public bool StopRot;

	Quaternion initialRot;
	GameObject objToRot;
	[SerializeField]
	GameObject particleWalaGm;
	Quaternion newRot;


	void Start () {
		if(particleWalaGm != null)
		{
			particleWalaGm.GetComponent<ParticleSystem>().Stop();
		}
		if(transform.tag =="Rainbow")
		{
			newRot= Quaternion.Euler(0,90,0);
		}
		else if(transform.tag == "Ring")
		{
			newRot = Quaternion.Euler(270,transform.eulerAngles.y,transform.eulerAngles.z);
		}
	}
	public void RotObj(GameObject rotobj)
	{
		// The return rotation comes from the passed object, while this transform is the one
		// turned. objToRot only gates Update.
		initialRot=rotobj.transform.rotation;
		objToRot=rotobj;
		StartRot=true;
		if(particleWalaGm != null)
		{
			particleWalaGm.GetComponent<ParticleSystem>().Play();
		}
	}

	public void ResetObj(GameObject rotobj)
	{		
		if(particleWalaGm != null)
		{
			particleWalaGm.GetComponent<ParticleSystem>().Stop();
		}
		StartRot = false;
		StopRot = true;
	}

	// Update is called once per frame
	void Update () {
		if(objToRot != null)
		{
			Debug.Log("Not null");
			if(StartRot)
			{
				transform.rotation = Quaternion.RotateTowards(transform.rotation,newRot,rotSpeed*Time.deltaTime);
				// Exact equality works because RotateTowards stops precisely on the target
				// rotation.
				if(transform.rotation == newRot)
				{
					if(transform.tag =="Ring")
					{
						transform.GetComponent<AudioSource>().Play();
					}

					StartRot=false;
					if(particleWalaGm != null)
					{
						particleWalaGm.GetComponent<ParticleSystem>().Stop();
					}
				}
			}
			if(StopRot)
			{
				transform.rotation = Quaternion.RotateTowards(transform.rotation, initialRot,rotSpeed*Time.deltaTime);
				// Clearing objToRot stops all rotation work until the next RotObj call.
				if(transform.rotation == initialRot)
				{
					StopRot=false;
					objToRot = null;
				}
			}
		}
	}
}
