/*
 * Shows a banner image in a top or bottom slot, refreshing it through a downloader singleton, and
 * sends taps to a link, behind an arithmetic gate on platforms other than Android. Start begins a
 * repeating showBannerAds call and turns on one slot's parent. Each refresh, and the downloader's
 * finished event, passes a callback that either applies the downloaded sprite and link or falls
 * back to ShowDefaultImg. A tap copies the current link into clickedUrl and, off Android, marks
 * the click as "Banner" on the downloader, so that parental_Submit, which also serves interstitial
 * clicks, knows where to go.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BannerAdsScript : MonoBehaviour {
    /// <summary>
    /// Appended to the link by NavigateToBannerUrl on platforms other than Android.
    /// </summary>
    public string Analytics_appname;
    private string bannerLink;							// URL link of the process
                                                        // Common Banner Sections
    [SerializeField] private Image bottomBanner;
	[SerializeField] private Image topBanner;
	[SerializeField] private Sprite defaultBannerImg;
	/// <summary>
	/// Chooses which slot's parent Start turns on; both images still receive every sprite change.
	/// </summary>
	public enum BannerType{Top,Bottom}
	public BannerType bannerType;

	string displayText;
	/// <summary>
	/// Copy of bannerLink taken at tap time, so a refresh that replaces bannerLink while the gate
	/// is open does not change where a correct answer leads.
	/// </summary>
	string clickedUrl;

	public GameObject ParentalGate;
	public UnityEngine.UI.InputField parental_inputtext;
	/// <summary>
	/// Expected answer, set by DoParentalGateStuff and compared in parental_Submit.
	/// </summary>
	int parental_result;
	public Text parental_questtext;
	void Start()
    {
		// The first showBannerAds call runs 0.1 s later, after the slot activation below, so its
		// activeInHierarchy check already sees the chosen slot.
		DisplayBannerAds ();

		if (bannerType == BannerType.Bottom) {
			bottomBanner.gameObject.transform.parent.gameObject.SetActive(true);
			topBanner.gameObject.transform.parent.gameObject.SetActive(false);
		}
		else if (bannerType == BannerType.Top) {
			bottomBanner.gameObject.transform.parent.gameObject.SetActive(false);
			topBanner.gameObject.transform.parent.gameObject.SetActive(true);
		}
	}
    void OnEnable()
    {
		// Static events keep a reference to this object; removing the handlers in OnDisable stops
		// them from firing on a disabled or destroyed banner.
		XmlDownloaderUnityScript.finishedDownloadingXML += HandlefinishedDownloadingXML;
        	XmlDownloaderUnityScript.show_ParentalGate += show_ParentalGate;
    }
    void OnDisable()
    {
    	XmlDownloaderUnityScript.finishedDownloadingXML -= HandlefinishedDownloadingXML;
        	XmlDownloaderUnityScript.show_ParentalGate -= show_ParentalGate;
    }

	void showBannerAds()
    {
		// Skips the download while neither image is visible in the hierarchy.
		if (bottomBanner.gameObject.activeInHierarchy || topBanner.gameObject.activeInHierarchy) {
			StartCoroutine (XmlDownloaderUnityScript.instance.DownloadBanner ( delegate(Sprite _sprite, string _urlToClick, string _displaytxt) {
				// A null link means no banner was available, so the default image and its fallback
				// link are used instead.
				if (_urlToClick != null) {
					Debug.Log ("banner img downloaded");
					bottomBanner.sprite = _sprite;
					topBanner.sprite = _sprite;
					bannerLink = _urlToClick;
					// Makes the banner fully opaque and its parent backdrop 60% opaque; the
					// finished-download handler and ShowDefaultImg repeat the same steps.
					Color tempobj_bottom = bottomBanner.color;
					tempobj_bottom.a = 1f;
					bottomBanner.color = tempobj_bottom;
					Color tempobj_top = topBanner.color;
					tempobj_top.a = 1f;
					topBanner.color = tempobj_top;

					Color tempgameobj_bottom = bottomBanner.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().color;
					tempgameobj_bottom.a=0.6f;
					bottomBanner.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().color = tempgameobj_bottom;

					Color tempgameobj_top = topBanner.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().color;
					tempgameobj_top.a=0.6f;
					topBanner.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().color = tempgameobj_top;

					displayText = _displaytxt;
				} else {
					ShowDefaultImg ();
				}
			}));
		}

	}

	void show_ParentalGate()
	{
		DoParentalGateStuff();
	}
	void DoParentalGateStuff()
	{
		ParentalGate.SetActive(true);
		parental_inputtext.text = string.Empty;
		int number1, number2;
		// Integer Random.Range excludes its top value, so number1 is 10–19 and number2 is 0–9, and
		// the sum is 10–28, always two digits; for example 14 + 7 gives 21.
		number1 = UnityEngine.Random.Range(10,20);
		number2 = UnityEngine.Random.Range(0,10);
		parental_questtext.text = string.Format("{0} + {1} =", number1,number2);
		parental_result = number1 + number2;
	}
	public void parental_Submit()
	{
		// Input that is not two characters long is ignored with no change; this matches the
		// two-digit range of every sum.
		if(parental_inputtext.text.Length == 2)
		{
			if (int.Parse (parental_inputtext.text).Equals (parental_result)) {
				// Clicked_Adtype is set by whoever opened the gate; a banner tap sets "Banner",
				// and "Interstitial" sends the navigation to the downloader instead.
				if (XmlDownloaderUnityScript.instance.Clicked_Adtype == "Banner") {
					NavigateToBannerUrl (clickedUrl);
				} else if (XmlDownloaderUnityScript.instance.Clicked_Adtype == "Interstitial") {
					XmlDownloaderUnityScript.instance.NavigateToInterstitialUrl ();
				}
			    // The gate closes only on a correct answer; a wrong one just clears the input so
			    // another try can be made.
			    ParentalGate.SetActive(false); 
			}
			else {
				parental_inputtext.text = string.Empty;
			}
		}
	}
	
	public void parental_goback()
	{
		// Closes the gate without navigating; clickedUrl and Clicked_Adtype stay as they were.
		ParentalGate.SetActive(false);
	}
	void HandlefinishedDownloadingXML(bool finished)
    {
		// false means no XML was available, so no download is tried and the default image is
		// shown.
		if (finished)
        {
			StartCoroutine (XmlDownloaderUnityScript.instance.DownloadBanner ( delegate(Sprite _sprite, string _urlToClick, string _displaytxt) {
				if (_urlToClick != null) {
					Debug.Log ("banner img downloaded");
					bottomBanner.sprite = _sprite;
					topBanner.sprite = _sprite;
					bannerLink = _urlToClick;
					Color tempobj_bottom = bottomBanner.color;
					tempobj_bottom.a = 1f;
					bottomBanner.color = tempobj_bottom;
					Color tempobj_top = topBanner.color;
					tempobj_top.a = 1f;
					topBanner.color = tempobj_top;

					Color tempgameobj_bottom = bottomBanner.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().color;
					tempgameobj_bottom.a=0.6f;
					bottomBanner.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().color = tempgameobj_bottom;

					Color tempgameobj_top = topBanner.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().color;
					tempgameobj_top.a=0.6f;
					topBanner.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().color = tempgameobj_top;

					displayText = _displaytxt;
				} else {
					ShowDefaultImg ();
				}
			}));
        }
        else
        {
			Debug.Log("no xml file or no internet connection");
			ShowDefaultImg();
		}
	}

	void ShowDefaultImg()
    {
		Debug.Log("Showing default img");
		bottomBanner.sprite = defaultBannerImg;
		topBanner.sprite = defaultBannerImg;

		Color tempobj_bottom = bottomBanner.color;
		tempobj_bottom.a = 1f;
		bottomBanner.color = tempobj_bottom;
		Color tempobj_top = topBanner.color;
		tempobj_top.a = 1f;
		topBanner.color = tempobj_top;

		Color tempgameobj_bottom = bottomBanner.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().color;
		tempgameobj_bottom.a=0.6f;
		bottomBanner.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().color = tempgameobj_bottom;

		Color tempgameobj_top = topBanner.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().color;
		tempgameobj_top.a=0.6f;
		topBanner.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().color = tempgameobj_top;

		// The fallback link is a fixed store page chosen by platform, so a tap on the default
		// image still has a target.
		if (Application.platform == RuntimePlatform.Android) {
			bannerLink = "https://play.google.com/store/apps/details?id=com.example.rhymesapp&hl=en";
		} else {
			bannerLink = "https://itunes.apple.com/in/app/example-rhymes-app/id000000000?mt=8";
		}
	}

	public void BannerAdsClicked()
    {
		clickedUrl = bannerLink;
		// Android opens the link at once; other platforms must pass the parental gate first.
		if (Application.platform == RuntimePlatform.Android) {
			NavigateToBannerUrl (clickedUrl);
		} else {
			XmlDownloaderUnityScript.instance.Clicked_Adtype = "Banner";
			show_ParentalGate();
		}
	}

	void NavigateToBannerUrl(string urlLink)
    {
            if(Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL( urlLink ); 
            }
            else
            {
                // The extra parameters are joined with &, so urlLink is expected to already
                // contain a query string.
                string Ad_Banner_OpenURL = urlLink+"&ct=SmallBannerAds-" + Analytics_appname + "&mt=8";
			    Application.OpenURL( Ad_Banner_OpenURL );
            }
	}

	public void DisplayBannerAds()
    {
		// Repeats every 10 seconds; the method is found by its name, so renaming showBannerAds
		// breaks both this call and the CancelInvoke in HideBannerAds.
		InvokeRepeating ("showBannerAds", 0.1f, 10);
	}
	public void HideBannerAds()
    {
		CancelInvoke("showBannerAds");
	}
}
