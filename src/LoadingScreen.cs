/*
 * Keeps a single loading-text holder that persists across scene loads. The static show and hide
 * methods turn its text object on or off and do nothing when no instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {
	public static LoadingScreen instance=null;	
	public Text LoadingText;
	public static bool recviedAd=false;
	public static bool loadingAd=false;
	
	void Awake()
	{
		// A later copy destroys itself. Its hide call goes through the static instance, so it
		// hides the text of the surviving instance.
		if( instance ) 
		{
			GameObject.Destroy(gameObject);	
			hide();
		}
		
		else 
		{
			instance=this;
			GameObject.DontDestroyOnLoad(this);
		}
	}
	void Start () 
	{
	}
	public static void show()
	{
		if (!InstanceExists ()) 
			return;
		
		instance.LoadingText.gameObject.SetActive (true);
	}
	
	
	public static void hide()
	{
		if(!InstanceExists())
			return;
		
		instance.LoadingText.gameObject.SetActive (false);
	}
	
	
	private static bool InstanceExists ()
	{
		if (!instance)
			return false;
		
		return true;
	}
}
