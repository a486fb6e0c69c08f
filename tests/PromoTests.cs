/*
 * Tests the banner and interstitial promotion flow against XML feeds read from local files in a
 * stubs/promo folder. Build wires up a downloader and a banner component with its top and bottom
 * images, their backgrounds and the parental gate, filling private serialized fields through Set.
 * The banner object is activated last, so its start-up code sees every reference. Downloaded turns
 * true once the top image holds a sprite other than the default, which marks a successful
 * download. Opened addresses are read back from Host.openedURL.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PromoTests : EngineTest
{
	/// <summary>
	/// Climbs from the test binary folder until a stubs/promo folder exists, then returns a file
	/// URI for the named feed. It never checks that the file exists, so the missing-feed test can
	/// point at a file that is not there.
	/// </summary>
	static string Feed(string file)
	{
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "stubs", "promo"))) dir = Path.GetDirectoryName(dir);
		return new Uri(Path.Combine(dir, "stubs", "promo", file)).AbsoluteUri;
	}

	XmlDownloaderUnityScript downloader;
	BannerAdsScript banner;
	Image top, bottom;
	Sprite defaultBanner = Ride.Art();

	void Build(string feed)
	{
		downloader = new GameObject("XmlDownloader").AddComponent<XmlDownloaderUnityScript>();
		downloader.xmlUrl = feed;
		GameObject o = new GameObject("Banner");
		o.SetActive(false);
		banner = o.AddComponent<BannerAdsScript>();
		top = Ride.Make("Top", Vector3.zero, Ride.Make("TopBackground", Vector3.zero)).AddComponent<Image>();
		bottom = Ride.Make("Bottom", Vector3.zero, Ride.Make("BottomBackground", Vector3.zero)).AddComponent<Image>();
		top.transform.parent.gameObject.AddComponent<Image>();
		bottom.transform.parent.gameObject.AddComponent<Image>();
		Set(banner, "topBanner", top);
		Set(banner, "bottomBanner", bottom);
		Set(banner, "defaultBannerImg", defaultBanner);
		banner.bannerType = BannerAdsScript.BannerType.Top;
		banner.Analytics_appname = "TrainGame";
		banner.ParentalGate = new GameObject("ParentalGate");
		banner.ParentalGate.SetActive(false);
		banner.parental_inputtext = new GameObject("Answer").AddComponent<InputField>();
		banner.parental_questtext = new GameObject("Question").AddComponent<Text>();
		o.SetActive(true);
	}

	bool Downloaded => top.sprite != null && top.sprite != defaultBanner;

	[Fact]
	public void BannerFromFeedShownOpaqueOnBackgroundEveryTenSeconds()
	{
		Build(Feed("feed.xml"));
		Assert.True(Host.RunUntil(() => Downloaded, 1));
		Assert.True(top.transform.parent.gameObject.activeSelf);
		Assert.False(bottom.transform.parent.gameObject.activeSelf);
		Assert.Equal(320, top.sprite.texture.width);
		Assert.Equal(1, top.color.a);
		Assert.Equal(0.6f, top.transform.parent.GetComponent<Image>().color.a, 3);
		banner.BannerAdsClicked();
		Assert.Equal("https://promo.example/games/animal-rhymes?id=2", Host.openedURL);

		// After the first banner, the sprite is cleared and 9.8 seconds pass with it still empty.
		// A new banner then arrives within another second, in keeping with a ten-second cycle.
		Host.Run(0.5f);
		top.sprite = null;
		Host.Run(9.3f);
		Assert.Null(top.sprite);
		Assert.True(Host.RunUntil(() => Downloaded, 1));
		// After HideBannerAds, eleven seconds pass without a new banner.
		banner.HideBannerAds();
		top.sprite = null;
		Host.Run(11);
		Assert.Null(top.sprite);
	}

	[Fact]
	public void FeedThatCannotBeHadShowsDefaultBannerWithStoreAddress()
	{
		Build(Feed("missing.xml"));
		Host.Run(0.2f);
		Assert.Same(defaultBanner, top.sprite);
		Assert.Equal(0.6f, top.transform.parent.GetComponent<Image>().color.a, 3);
		banner.BannerAdsClicked();
		Assert.StartsWith("https://play.google.com/store/apps/details?id=", Host.openedURL);
		Assert.False(banner.ParentalGate.activeSelf);
	}

	void Answer(int offset)
	{
		// Splits the question on spaces, adds terms 0 and 2, and submits that sum plus offset, so
		// an offset of 1 gives a wrong answer.
		string[] terms = banner.parental_questtext.text.Split(' ');
		banner.parental_inputtext.text = (int.Parse(terms[0]) + int.Parse(terms[2]) + offset).ToString();
		banner.parental_Submit();
	}

	[Fact]
	public void ParentalGateOpensBannerOrInterstitialAfterRightAnswer()
	{
		// On iPhone, clicks are expected to pass through the parental gate. The last block
		// switches to Android, where the interstitial opens directly with the gate shut.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Build(Feed("feed.xml"));
		Assert.True(Host.RunUntil(() => Downloaded, 1));
		banner.BannerAdsClicked();
		Assert.True(banner.ParentalGate.activeSelf);
		Assert.Null(Host.openedURL);
		// A wrong answer is expected to clear the input and leave the gate open.
		Answer(1);
		Assert.Equal("", banner.parental_inputtext.text);
		Assert.True(banner.ParentalGate.activeSelf);
		Answer(0);
		Assert.Equal("https://promo.example/games/animal-rhymes?id=2&ct=SmallBannerAds-TrainGame&mt=8", Host.openedURL);
		Assert.False(banner.ParentalGate.activeSelf);

		downloader.InterstitialAdsClicked();
		Assert.True(banner.ParentalGate.activeSelf);
		Answer(0);
		Assert.Equal("https://promo.example/games/train-interstitial?id=1", Host.openedURL);
		downloader.InterstitialAdsClicked();
		// parental_goback closes the gate that the interstitial click just opened.
		banner.parental_goback();
		Assert.False(banner.ParentalGate.activeSelf);

		Application.platform = RuntimePlatform.Android;
		Host.openedURL = null;
		downloader.InterstitialAdsClicked();
		Assert.Equal("https://promo.example/games/train-interstitial?id=1", Host.openedURL);
		Assert.False(banner.ParentalGate.activeSelf);
	}

	[Fact]
	public void EachStartShowsTheNextPromoGameWrapping()
	{
		Sprite[] sprites = { Ride.Art(), Ride.Art(), Ride.Art() };
		Image image = new GameObject("PromoBtn").AddComponent<Image>();
		PromoGames Promo()
		{
			GameObject o = new GameObject("Promo");
			PromoGames promo = o.AddComponent<PromoGames>();
			promo.promolinkAndroid = new[] { "market://game0", "market://game1", "market://game2" };
			promo.promosprite = sprites;
			promo.promoBtn = image.gameObject.AddComponent<Button>();
			Host.Frame();
			return promo;
		}
		PromoGames first = Promo();
		// The first promo may show any of the three sprites. Each new PromoGames is expected to
		// show the next one, wrapping modulo 3: if the first shows sprite 2, the next three show
		// 0, 1 and 2.
		int shown = Array.IndexOf(sprites, image.sprite);
		Assert.InRange(shown, 0, 2);
		first.NaigateToLink();
		Assert.Equal("market://game" + shown, Host.openedURL);
		for (int i = 1; i <= 3; i++)
		{
			Promo();
			Assert.Same(sprites[(shown + i) % 3], image.sprite);
		}
	}
}
