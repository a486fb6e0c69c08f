/*
 * Runs the start screen. After LogoCompleted, the play button fills in and becomes clickable. Play
 * calls the ad methods, plays a button sound and flies the camera to a fixed end position. Arrival
 * switches on camera controls, tracks, GUI and the next helicopter's Animator, deactivates this
 * object and destroys the balloons and start helicopter. PushBalloon makes Update lift six balloon
 * bodies with different impulses.
 */
using UnityEngine;
using System.Collections;

public class StartScreenLogo : MonoBehaviour {
	
	public GameObject GUI;
	public GameObject tracks;
	bool isCompleted;
	bool Push;
	public bool moveCam;
	Vector3 startPos;
	Vector3 endPos;
	public GameObject BalloonParent;
	public GameObject PlayBtn;
	public GameObject startHeli;
	public GameObject NextHeli;

	public AudioClip LogoStartSound;
	public AudioClip AlphabetSound;
	public AudioClip PlaybtnSound;
	public AudioSource SteamSound;

	public ParticleSystem SmokeEffect;
	public GameObject MainScenePanel;
	void LogoCompleted()
	{
		isCompleted=true;
	}

	void PushBalloon()
	{
		Push = true;
	}
	void Start()
	{
		endPos = new Vector3(-225,-22f,30f);					
	}

	public void Play()
	{
		if(AdmobAdsDisplaying.showAds)
		{
			AdmobAdsDisplaying.showAd();
		}
		else
		{
			AdmobAdsDisplaying.loadAd();
		}
		GetComponent<AudioSource>().clip = PlaybtnSound;
		GetComponent<AudioSource>().Play();		
		moveCam = true;
		PlayBtn.SetActive(false);
		// Setting this makes ExitScript's Escape handling reload scene 0 instead of starting the
		// exit flow.
		ExitScript.isplaybtnclicked=true;
		StartCoroutine(PlaySteam());
	}


	public void StartLogoSound()
	{
		GetComponent<AudioSource>().clip = LogoStartSound;
		GetComponent<AudioSource>().Play();				
	}

	public void PlayAlphaSound()
	{
		GetComponent<AudioSource>().clip = AlphabetSound;
		GetComponent<AudioSource>().Play();
	}

	public void AmazonPromoClicked()
	{
		
		Application.OpenURL("http://promo.example/nursery-rhymes/");
	}
	
	void Update()
	{
		if(isCompleted)
		{			
			// Fill rises 1 per second, so from 0 it takes one second. MoveTowards lands exactly on
			// 1, which the equality check below relies on.
			PlayBtn.GetComponent<UnityEngine.UI.Image>().fillAmount = Mathf.MoveTowards(PlayBtn.GetComponent<UnityEngine.UI.Image>().fillAmount,1,1*Time.deltaTime);
		}
		if(PlayBtn.GetComponent<UnityEngine.UI.Image>().fillAmount == 1)
		{				
			PlayBtn.GetComponent<UnityEngine.UI.Button>().enabled=true;
		}
		if(moveCam)
		{
			// At 90 units per second, a camera 180 units from endPos arrives in two seconds.
			Camera.main.transform.localPosition = Vector3.MoveTowards(Camera.main.transform.localPosition,endPos,90f*Time.deltaTime);			
		}

		// This check runs every frame, not only after Play, so the camera must start away from
		// endPos. Deactivating this object stops Update, so the handoff runs once.
		if(Camera.main.transform.localPosition == endPos)
		{
			SmokeEffect.Play();
			GUI.SetActive(true);
			Camera.main.transform.GetComponent<MouseRotating>().enabled = true;
			Camera.main.transform.GetComponent<PinchZoom>().enabled = true;
			MainScenePanel.SetActive(true);
			tracks.GetComponent<speed>().enabled = true;
			tracks.GetComponent<Animation>().enabled = true;
			gameObject.SetActive(false);
			isCompleted = false;
			Push = false;
			Destroy(BalloonParent);
			Destroy(startHeli);
			NextHeli.GetComponent<Animator>().enabled=true;
		}
		if(Push)
		{
			// BalloonParent needs at least six children with Rigidbody components. Scaling by
			// deltaTime gives 80, 30 or 60 units of upward impulse per second, whatever the frame
			// rate.
			BalloonParent.transform.GetChild(0).GetComponent<Rigidbody>().AddForce(Vector3.up*80f*Time.deltaTime,ForceMode.Impulse);
			BalloonParent.transform.GetChild(1).GetComponent<Rigidbody>().AddForce(Vector3.up*30f*Time.deltaTime,ForceMode.Impulse);
			BalloonParent.transform.GetChild(2).GetComponent<Rigidbody>().AddForce(Vector3.up*60f*Time.deltaTime,ForceMode.Impulse);
			BalloonParent.transform.GetChild(3).GetComponent<Rigidbody>().AddForce(Vector3.up*30f*Time.deltaTime,ForceMode.Impulse);
			BalloonParent.transform.GetChild(4).GetComponent<Rigidbody>().AddForce(Vector3.up*60f*Time.deltaTime,ForceMode.Impulse);
			BalloonParent.transform.GetChild(5).GetComponent<Rigidbody>().AddForce(Vector3.up*80f*Time.deltaTime,ForceMode.Impulse);
		}
	}

	IEnumerator PlaySteam()
	{
		// Steam starts one second after Play and is not restarted if it is already playing.
		yield return new WaitForSeconds(1f);
		if(!SteamSound.isPlaying)
		{
		SteamSound.Play();
		}
	}
}
