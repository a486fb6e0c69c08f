/*
 * Drives the train from a speed lever. While the mouse is held on the lever collider, the arrow
 * turns toward the pointer, and its z angle picks one of four speed tiers; each tier sets
 * animation, wheel, boiler, smoke and engine sound through ChangeSpeed. StopTrain sets slowbool
 * near a station, which shows the stop button. Pulling the lever to zero or pressing that button
 * then runs stopfunc, which shows the station camera matching StopTrain.slowpoint and clears Play
 * so the lever camera turns off; StopTrain.Stop sets Play back to true. Update also keeps the
 * view, stop and whistle buttons in step with these flags.
 */
using UnityEngine;
using System;


public class speed : MonoBehaviour {
	
	public GameObject cam1; //outside view camera
	public GameObject cam2stop1;
	public GameObject cam2stop2;
	public GameObject cam2stop3;
	public GameObject cam2stop4;
	public GameObject InsideCam; //1st person camera
	public GameObject smokepart;
	public bool slowbool=false;
	public bool stopbool=false;
	public GameObject Driver;
	
	/// <summary>
	/// Flipped only by ViewBtn; ChangeSpeed reads it to keep cam1 off while the inside view is
	/// shown.
	/// </summary>
	bool outview=false;	//to identify whether it's in outview or inside view
	bool nospeed=false;// no speed
	public Camera levercam;//raycast camera
	Quaternion rot;
	RaycastHit hit;
	Ray ray;
	public Transform SpeedArrow;
	bool meterhit=false;
	private Rect windowRect;
	float i;
	public AudioSource EngineSound;
	public AudioSource WhistleSound;
	bool zerospeed=false;

	public Animator[] wheelController; //to change speed of wheel
	public GameObject Boiler;

	//The button images
	public Sprite WhistlePressed;
	public Sprite WhistleIdle;
	public Sprite ViewPressed;
	public Sprite ViewIdle;

	float time=0;
	bool TimerOn=false;

	public StartScreenLogo startscene; 
	public bool Play = true; //to handle how the levercam behaves ( to turn gameobject on and off)

	//Controlling buttons
	public GameObject whistlebtn;
	public GameObject viewbtn;
	public GameObject stopbtn;
	public GameObject xmlDownloader;
	private bool showview = true;

	public bool mousemoving =true;
	public bool canRotate = true;
	
	void Start () {
		//initial speed of train is 0
		ChangeSpeed (0,0,0, 12);
	}
	
	void Update () {
		//Controlling buttons
		if (!showview) {
			viewbtn.SetActive (false);
		}
		else {
			viewbtn.SetActive (true);
		}
		
		//stop gameobject show/hide
		if (slowbool && !stopbool) {
			stopbtn.SetActive (true);
		}
		else {
			stopbtn.SetActive (false);
		}
		
		if (!WhistleSound.isPlaying) {
			whistlebtn.GetComponent<UnityEngine.UI.Button>().image.sprite = WhistleIdle;
		} else if (WhistleSound.isPlaying) {
			whistlebtn.GetComponent<UnityEngine.UI.Button>().image.sprite = WhistlePressed;
		}
		// Any station camera being on hides the view button, so the view cannot be toggled while a
		// stop is shown.
		if (cam2stop1.activeInHierarchy || cam2stop2.activeInHierarchy || cam2stop3.activeInHierarchy || cam2stop4.activeInHierarchy) {
			showview = false;
		}
		else {
			showview = true;
		}

		// Play decides whether the lever camera, and with it the lever raycast, is active;
		// stopfunc clears it.
		if (Play) {
			levercam.gameObject.SetActive (true);
		} else if (!Play) {
			levercam.gameObject.SetActive (false);
		}

		if (cam1.GetComponent<MouseRotating> ().canleverRot) {		
			// The lever moves only while the game is unpaused (timeScale exactly 1) and Play is
			// set.
			if (Input.GetMouseButton (0) && Play && Time.timeScale == 1) {				
				Ray leverRay = levercam.ScreenPointToRay(Input.mousePosition);
				// A zero-direction 2D raycast only tests which 2D collider lies under the pointer;
				// only the collider named meter500 acts as the lever.
				RaycastHit2D leverHit = Physics2D.Raycast( leverRay.origin, Vector2.zero);
				if( leverHit.collider != null && leverHit.collider.name == "meter500" )
				{
					if(cam1.GetComponent<MouseRotating>().isFirstTime)
					{
						cam1.GetComponent<MouseRotating>().rotFirstTime=true;
					}
					// Cleared while the lever is dragged and set again on mouse release; any drag
					// also clears stopbool.
					canRotate = false;
					Vector3 targetPos= levercam.ScreenToWorldPoint(Input.mousePosition);	
					Vector3 fPos = new Vector3(0,0,targetPos.y);
					stopbool=false;
					rot = Quaternion.LookRotation( - fPos, targetPos - SpeedArrow.transform.position );
					// The arrow's z angle picks the tier: 330–358 is fastest, then 300–330,
					// 280–300, and 270–280 is zero. For example, 315° gives animation speed 0.4,
					// boiler 1.0, wheels 1.0 and smoke 50; angles outside 270–358 leave the last
					// tier in place.
					SpeedArrow.transform.rotation = rot;
					
					
					//oooooooooooooooooooooooooooooooooSpeed 8 

					if(SpeedArrow.transform.eulerAngles.z>=330 && SpeedArrow.transform.eulerAngles.z<358){
						Debug.Log("lever");
						smokepart.GetComponent<ParticleSystem>().emissionRate=100;
						ChangeSpeed(0.6f,1.2f,2f, 30);

						// Restarting the sound only when the pitch differs avoids calling Play on
						// every frame the lever stays in this tier.
						if(EngineSound.pitch!=1.8f)
						{
							EngineSound.pitch=1.8f;
							EngineSound.Play();
						}
					}

					//ooooooooooooooooooooooooooooooooooooooooooSpeed 6 
					else if(SpeedArrow.transform.eulerAngles.z>=300 && SpeedArrow.transform.eulerAngles.z<330){

						smokepart.GetComponent<ParticleSystem>().emissionRate=50;
						ChangeSpeed(0.4f,1.0f,1.0f,20);

						if(EngineSound.pitch!=1.4f)
						{
							EngineSound.pitch=1.4f;
							EngineSound.Play();
						}
					}

					//ooooooooooooooooooooooooooooooooooooooooo Speed 4 
					else if(SpeedArrow.transform.eulerAngles.z>=280 && SpeedArrow.transform.eulerAngles.z<300){
						
						smokepart.GetComponent<ParticleSystem>().emissionRate=25;
						ChangeSpeed(0.2f,0.5f,0.5f, 15);
						
						if(EngineSound.pitch!=1.0f)
						{
							EngineSound.pitch=1.0f;
							EngineSound.Play();
						}
					}
					//oooooooooooooooooooooooo Speed 0 m/s

					else if(SpeedArrow.transform.eulerAngles.z>=270 && SpeedArrow.transform.eulerAngles.z<280){
						smokepart.GetComponent<ParticleSystem>().emissionRate=5;

						// At zero with no station armed, the train just idles; inside a slow zone,
						// zero stops it at the station instead.
						if( (!slowbool) && (!stopbool))
						{
							ChangeSpeed(0.0f,0.0f,0, 12);
							EngineSound.pitch=0 ;
							EngineSound.Pause();
						}
						else if(slowbool)
						{
							stopfunc();
						}



					}					
				}

				} else if (Input.GetMouseButtonUp(0)) {
				canRotate = true;
			}
			}
	}	

	void stopfunc(){
		Debug.Log ("stop func");
		ChangeSpeed (0.2f,0f,0.5f, 15);

		// ChangeSpeed may have just turned cam1 on, so this must come after it or the outside view
		// would stay up over the stop camera.
		cam1.SetActive(false);
		cam1.GetComponent<MouseRotating>().canleverRot = true;
		
		EngineSound.pitch=1;
		EngineSound.Play();
		Play = false;
		
		// Puts the arrow at 90°, which lies outside every tier range.
		SpeedArrow.transform.eulerAngles = new Vector3 (0, 0, 90);
		
		
		// slowbool off and stopbool on hide the stop button; StopTrain's passstop methods read
		// stopbool to stop the train at the next marker.
		slowbool=false;
		stopbool=true;

		// slowpoint comes from the last Slow marker passed; 0 or any other value shows no station
		// camera.
		switch (transform.GetComponent<StopTrain>().slowpoint) {
		case 1:
			FlurryAnalytics.Instance().LogEvent("Luggage stop 1 " +Application.platform.ToString());
			cam2stop1.SetActive(true);
			cam2stop2.SetActive(false);
			cam2stop3.SetActive(false);
			cam2stop4.SetActive(false);
			break;
		case 2:
			FlurryAnalytics.Instance().LogEvent("Passenger stop 1 " +Application.platform.ToString());
			cam2stop1.SetActive(false);
			cam2stop2.SetActive(true);
			cam2stop3.SetActive(false);
			cam2stop4.SetActive(false);
			break;
		case 3:
			FlurryAnalytics.Instance().LogEvent("Luggage stop 2  D" +Application.platform.ToString());
			cam2stop1.SetActive(false);
			cam2stop2.SetActive(false);
			cam2stop3.SetActive(true);
			cam2stop4.SetActive(false);
			break;
		case 4:
			FlurryAnalytics.Instance().LogEvent("Passenger stop 2 " +Application.platform.ToString());
			cam2stop1.SetActive(false);
			cam2stop2.SetActive(false);
			cam2stop3.SetActive(false);
			cam2stop4.SetActive(true);
			break;
		default:
			break;
		}
		
	}

	//Outside/Inside view button implementation
	public void ViewBtn(){
		// Each toggle re-allows lever rotation on the outside camera's MouseRotating and forces a
		// garbage collection.
		cam1.GetComponent<MouseRotating> ().canleverRot = true;
		if (!outview) {
			Driver.SetActive (false);
			cam1.SetActive (false);
			InsideCam.SetActive (true);
			outview = true;
			viewbtn.GetComponent<UnityEngine.UI.Image>().sprite = ViewPressed;
			GC.Collect ();
		}
		else if (outview) {
			Driver.SetActive (true);
			cam1.SetActive (true);
			InsideCam.SetActive (false);
			outview = false;
			viewbtn.GetComponent<UnityEngine.UI.Image>().sprite = ViewIdle;
			GC.Collect ();
		}
	}
	//Whistle button implementation	
	public void WhistleBtn(){
		// A whistle that is already playing is not restarted; Update shows the pressed sprite
		// while it plays.
		if (!WhistleSound.isPlaying) {
			WhistleSound.Play ();
		}
	}
	//Stop button implementation	
	public void StobBtn(){
		stopfunc ();
	}
	/// <summary>
	/// Any speed change also turns the outside camera on unless the inside view shows, hides all
	/// stop cameras and clears stoppoint, so changing speed always leaves a station view.
	/// </summary>
	void ChangeSpeed(float trainspeed, float boiler, float wheelspeed, float emmrate){
		cam1.SetActive (!outview);
		cam2stop1.SetActive (false);
		cam2stop2.SetActive (false);
		cam2stop3.SetActive (false);
		cam2stop4.SetActive (false);

		transform.GetComponent<StopTrain> ().stoppoint = 0;
		// Sets the playback speed of the current default clip, so 0 freezes the train and boiler
		// animations in place.
		GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed = trainspeed;
		for (int i = 0; i < wheelController.Length; i++) {
			wheelController [i].speed = wheelspeed;
		}
		Boiler.GetComponent<Animation>()[Boiler.GetComponent<Animation>().clip.name].speed = boiler;
	}
}
