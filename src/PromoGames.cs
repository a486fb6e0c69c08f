/*
 * Moves to the next promo entry each time a scene with this script starts and shows its sprite on
 * the button. The button's handler opens the matching URL.
 */
using UnityEngine;
using UnityEngine.UI;


public class PromoGames : MonoBehaviour 
{
	/// <summary>
	/// The index is static, so it carries over between scene loads. It starts at -1 so that the
	/// first Start shows entry 0. It wraps to 0 after the last entry of promolinkAndroid, which
	/// also indexes promosprite.
	/// </summary>
	static int promogameno = -1;  
	public string[] promolinkWindows;
	public string[] promolinkAndroid;
	public string[] promolinkIOS;

	public Sprite[] promosprite;
	public Button  promoBtn;

	void Start () 
	{

		//code for promo sprite
		if(promogameno == promolinkAndroid.Length-1)
			promogameno=0;
		else
			promogameno++;
		promoBtn.GetComponent<Image> ().sprite = promosprite [promogameno];
	}
	
	public void NaigateToLink () 
	{
		Application.OpenURL(promolinkAndroid[promogameno]);
	}
}
