using UnityEngine;

/// <summary>
/// On the house interstitial: tells ExitScript whether it shows, and closes it on back.
/// </summary>
public class ButtonIconScript : MonoBehaviour {
	public static bool interstitialAdsShowing;

	void OnEnable()
	{
		interstitialAdsShowing = true;
	}

	void OnDisable()
	{
		interstitialAdsShowing = false;
	}

	void Update()
	{
		if (ExitScript.backpressed)
		{
			ExitScript.backpressed = false;
			gameObject.SetActive(false);
		}
	}
}
