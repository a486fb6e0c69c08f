/*
 * Draws a row of IMGUI test buttons that send plain events, events with parameters and timed
 * events through the FlurryAnalytics singleton. Each event name ends with the current platform.
 * The Escape key quits the app.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryAnalyticsTest : MonoBehaviour {
	
	private float _buttonWidth;
	private float _buttonHeight = 60.0f;
	
	void Start()
	{
		// Three buttons fit across the shorter screen side with 10-pixel gaps. With a shorter side
		// of 640, the width is (640-40)/3 = 200, so the buttons start at 10, 220 and 430 and the
		// last one ends at 630.
		_buttonWidth = (Mathf.Min(Screen.height, Screen.width) - 40.0f) / 3.0f;
	}
	
	
	private void OnGUI() 
	{
		if(GUI.Button(new Rect(10,100,_buttonWidth,_buttonHeight),"Log Event"))
		{
			// Application.platform is appended to the name so that events from each platform are
			// kept apart.
			FlurryAnalytics.Instance().LogEvent("TEST_EVENT_NO_PARAMS_" + Application.platform);
		}
		
		if(GUI.Button(new Rect(20 + _buttonWidth,100,_buttonWidth,_buttonHeight),"Log Event\n(With params)"))
		{
			Dictionary<string,string> dic = new Dictionary<string,string>();
			dic.Add("key0","val0");
			dic.Add("key1","val1");
			dic.Add("key2","val2");
			FlurryAnalytics.Instance().LogEvent("TEST_EVENT_WITH_PARAMS_" + Application.platform,dic,false);
		}
		
		if(GUI.Button(new Rect(30 + _buttonWidth * 2,100,_buttonWidth,_buttonHeight),"Log Timed Event"))
		{
			// This starts a timed event under the name that the "End Timed Event" button later
			// closes.
			FlurryAnalytics.Instance().LogTimedEvent("TEST_EVENT_TIMED_" + Application.platform);
		}
		
		if(GUI.Button(new Rect(10,200,_buttonWidth,_buttonHeight),"Log Timed Event\n(With params)"))
		{
			Dictionary<string,string> dic = new Dictionary<string,string>();
			dic.Add("key0","val0");
			dic.Add("key1","val1");
			dic.Add("key2","val2");
			FlurryAnalytics.Instance().LogTimedEvent("TEST_EVENT_TIMED_WITH_PARAMS_" + Application.platform,dic);
		}
		
		// The name must match the one started by "Log Timed Event" for the two calls to pair.
		if(GUI.Button(new Rect(20 + _buttonWidth,200,_buttonWidth,_buttonHeight),"End Timed Event"))
		{
			FlurryAnalytics.Instance().EndTimedEvent("TEST_EVENT_TIMED_" + Application.platform);
		}
		
		// This closes the event started with parameters and sends its own separate set of end
		// parameters.
		if(GUI.Button(new Rect(30 + _buttonWidth * 2,200,_buttonWidth,_buttonHeight),"End Timed Event\n(With params)"))
		{
			Dictionary<string,string> dic = new Dictionary<string,string>();
			dic.Add("end_key0","end_val0");
			dic.Add("end_key1","end_val1");
			dic.Add("end_key2","end_val2");
			FlurryAnalytics.Instance().EndTimedEvent("TEST_EVENT_TIMED_WITH_PARAMS_" + Application.platform,dic);
		}
	}
	
	void Update()
	{
		// On Android the back button is reported as Escape, so it also quits.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
