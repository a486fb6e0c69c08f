using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Reads the house promo feed: the banners (image address, click address, display text) and the
/// house interstitial's click address, e.g.
/// <promo interstitial="https://..."><banner image="banner.png" url="https://...?id=1" text="..."/></promo>
/// Image addresses may be relative to the feed's own address.
/// </summary>
public class XmlDownloaderUnityScript : MonoBehaviour {
	public static XmlDownloaderUnityScript instance;
	public static event Action<bool> finishedDownloadingXML;
	public static event Action show_ParentalGate;

	public string xmlUrl;			// address of the promo feed
	public string Clicked_Adtype;	// "Banner" or "Interstitial": what the parental gate opens
	string interstitialUrl;
	List<XmlElement> banners = new List<XmlElement>();
	int bannerno = -1;

	void Awake()
	{
		instance = this;
	}

	IEnumerator Start()
	{
		WWW www = new WWW(xmlUrl);
		yield return www;
		bool read = false;
		if (www.error == null)
		{
			try
			{
				XmlDocument feed = new XmlDocument();
				feed.LoadXml(www.text);
				interstitialUrl = feed.DocumentElement.GetAttribute("interstitial");
				foreach (XmlElement banner in feed.DocumentElement.GetElementsByTagName("banner"))
					banners.Add(banner);
				read = true;
			}
			catch (XmlException e)
			{
				Debug.Log("promo feed unreadable: " + e.Message);
			}
		}
		if (finishedDownloadingXML != null)
			finishedDownloadingXML(read);
	}

	/// <summary>
	/// Downloads the next banner's image, in turn, and calls back with its sprite, click address and
	/// text; the address is null when there is no banner or its image cannot be had.
	/// </summary>
	public IEnumerator DownloadBanner(Action<Sprite, string, string> callback)
	{
		if (banners.Count == 0)
		{
			callback(null, null, null);
			yield break;
		}
		bannerno = (bannerno + 1) % banners.Count;
		XmlElement banner = banners[bannerno];
		WWW www = new WWW(new Uri(new Uri(xmlUrl), banner.GetAttribute("image")).AbsoluteUri);
		yield return www;
		Texture2D texture = www.error == null ? www.texture : null;
		if (texture == null)
			callback(null, null, null);
		else
			callback(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)), banner.GetAttribute("url"), banner.GetAttribute("text"));
	}

	public void NavigateToInterstitialUrl()
	{
		Application.OpenURL(interstitialUrl);
	}

	// Click on the house interstitial: outside Android it goes through the parental gate.
	public void InterstitialAdsClicked()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			NavigateToInterstitialUrl();
		}
		else
		{
			Clicked_Adtype = "Interstitial";
			if (show_ParentalGate != null)
				show_ParentalGate();
		}
	}
}
