/*
 * Handles the back key, exit confirmation and pausing on focus loss for the first scene, using the
 * static flags of AdmobAdsDisplaying. Before Play is clicked, Escape in scene index 0 sets
 * exitapp, or backpressed while an interstitial is showing. After Play is clicked, Escape reloads
 * scene 0. Update consumes exitapp once and sets exited, then shows the exit panel at once or once
 * both ad flags are clear. Losing focus pauses time and every playing AudioSource; Resume or
 * CancelExit unpauses them and restores the main panels.
 */
using UnityEngine;
using System.Collections.Generic;
public class ExitScript: MonoBehaviour {	

	public GameObject ResumePanel;
	public GameObject UIPanel;
	public GameObject GUIHolder;
	public StartScreenLogo startscreen;
	public GameObject interstialAdImageGMObj_Ipad;
	public GameObject interstialAdImageGMObj;
	public GameObject intersitialAdxml;
	public bool isPaused;
	public bool exited;
	public GameObject exitPanel;
	public GameObject playbtn;
	public GameObject backbtn;
	public static bool isplaybtnclicked=false;
	public static bool exitapp;
	public static bool backpressed;

	List<AudioSource> PlayingSouns = new List<AudioSource>();
	void Start()
	{
		// Static fields keep their values across scene loads, so Start resets them each time this
		// scene loads.
		isplaybtnclicked = false;
		exitapp=false;
		backpressed=false;		
		if(!AdmobAdsDisplaying.loadAds  && !AdmobAdsDisplaying.showAds)
		{
			AdmobAdsDisplaying.loadAd();
			Debug.Log("Home screen ads loading");
		}

		AdmobAdsDisplaying.RequestBanner();
	}
	// Update is called once per frame
	void Update () 
	{
		
		if (Input.GetKeyDown(KeyCode.Escape) && !isplaybtnclicked && Application.loadedLevel<1)
		{
			if(ButtonIconScript.interstitialAdsShowing)
			{
				backpressed=true;
			}
			else
				exitapp = true;
		}
		else if(isplaybtnclicked && Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevel< 1)
		{
			if(AdmobAdsDisplaying.showAds)
			{
				AdmobAdsDisplaying.showAd();
			}
			else
			{
				AdmobAdsDisplaying.loadAd();
			}
			Application.LoadLevel(0);
		}

		// exitapp is cleared at once, so one key press runs this block once. Later presses do
		// nothing until CancelExit clears exited.
		if (exitapp) 
		{
			exitapp = false;
			backpressed=false;
			if (!exited) 
			{	
				exited = true;
				// When an ad is ready it is shown and the panel waits for the check below.
				// Otherwise a load starts and the panel shows immediately.
				if(AdmobAdsDisplaying.showAds)
				{
					AdmobAdsDisplaying.showAd();
				}
				else
				{
					AdmobAdsDisplaying.loadAd();
					ShowExitScreen();
				}
			}
		}

		// Time scale is rewritten every frame, so isPaused alone decides whether game time runs.
		if(isPaused)
		{
			Time.timeScale = 0;		
		}
		else
		{
			Time.timeScale = 1;
		}

		// This runs every frame while exited is set and both ad flags are clear, so the exit panel
		// appears once the ad flags settle.
		if(!AdmobAdsDisplaying.showAds && !AdmobAdsDisplaying.loadAds && exited)
		{
			Debug.Log("show exit screen");
			ShowExitScreen();
		}


	}

	void ShowExitScreen()
	{
		UIPanel.SetActive(false);
		exitPanel.SetActive(true);
		ResumePanel.SetActive(false);
		GUIHolder.SetActive(false);
	}

	public void Exit()
	{
		Application.Quit();
	}

	public void CancelExit ()
	{
		Debug.Log("cancel exit");
		isPaused = false;
		exited = false;
		for (int i = 0; i < PlayingSouns.Count; i++) 
		{
			PlayingSouns [i].UnPause ();
		}
		PlayingSouns.Clear();
		UIPanel.SetActive(true);
		exitPanel.SetActive(false);
		ResumePanel.SetActive(false);
		GUIHolder.SetActive(true);
	}

	void OnApplicationFocus(bool Focused)
	{
		// Skipped after the exit flow has started or while intersitialAdxml is active in the
		// hierarchy.
		if(!Focused && !exited && !intersitialAdxml.activeInHierarchy)
		{
			Debug.Log("Application Focus");
			isPaused = true;
			// Only sources playing at this moment are recorded, so resuming does not start sources
			// that were already stopped.
			var auds = FindObjectsOfType<AudioSource>();
			foreach (var item in auds) 
			{
				if (item.isPlaying) 
				{
					PlayingSouns.Add (item);
					item.Pause ();
				}
			}
			UIPanel.SetActive(false);
			exitPanel.SetActive(false);
			ResumePanel.SetActive(true);
			GUIHolder.SetActive(false);
		}
	}
	//Resume normal gameplay
	public void Resume()
	{
		isPaused = false;
		for (int i = 0; i < PlayingSouns.Count; i++) 
		{
			PlayingSouns[i].UnPause();
		}
		PlayingSouns.Clear();
		UIPanel.SetActive(true);
		exitPanel.SetActive(false);
		ResumePanel.SetActive(false);
		GUIHolder.SetActive(true);

	}

	public void ReloadBtn()
	{
		if(AdmobAdsDisplaying.showAds)
		{
			AdmobAdsDisplaying.showAd();
		}
		else
		{
			AdmobAdsDisplaying.loadAd();
		}
		Application.LoadLevel(0);
	}
}
