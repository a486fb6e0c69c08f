using UnityEngine;
using Xunit;

public class AdsTests : EngineTest
{
	// Runs the test with no interstitial ad unit id, so that ads fail to load.
	static void WithoutAds(System.Action test)
	{
		// The real id is put back in the finally block even when an assertion inside throws, so
		// the tests that follow still load ads normally.
		string id = AdmobAdsDisplaying.Android_Interstitial_Id;
		AdmobAdsDisplaying.Android_Interstitial_Id = "";
		try { test(); }
		finally { AdmobAdsDisplaying.Android_Interstitial_Id = id; }
	}

	[Fact]
	public void OnePersistentInstanceLoadsShowsAndFailsAds()
	{
		AdmobAdsDisplaying ads = new GameObject("Ads").AddComponent<AdmobAdsDisplaying>();
		Assert.Same(ads, AdmobAdsDisplaying.instance);
		Host.Frame();
		Assert.True(AdmobAdsDisplaying.loadAds && AdmobAdsDisplaying.showAds);
		GameObject copy = new GameObject("Ads2");
		copy.AddComponent<AdmobAdsDisplaying>();
		Application.LoadLevel(1);
		Host.Frame();
		// The implicit bool of an engine object is false once it is destroyed, so this checks that
		// the level load kept the first instance and removed the second.
		Assert.True(ads && !copy);
		Assert.Same(ads, AdmobAdsDisplaying.instance);

		AdmobAdsDisplaying.showAd();
		Assert.False(AdmobAdsDisplaying.loadAds || AdmobAdsDisplaying.showAds);
		WithoutAds(() =>
		{
			AdmobAdsDisplaying.loadAd();
			Assert.False(AdmobAdsDisplaying.loadAds || AdmobAdsDisplaying.showAds);
		});
		AdmobAdsDisplaying.RequestBanner();
		Assert.NotNull(AdmobAdsDisplaying.bannerView);
	}

	GameObject ui, resume, exitPanel, gui, interstitial;

	/// <summary>
	/// Builds the panels that ExitScript switches between, with only the UI panel and the GUI
	/// holder left active and the house interstitial inactive. It wires them into a new ExitScript
	/// and runs one frame before returning it.
	/// </summary>
	ExitScript Exit()
	{
		ui = new GameObject("UIPanel");
		resume = new GameObject("ResumePanel");
		exitPanel = new GameObject("ExitPanel");
		gui = new GameObject("GUIHolder");
		interstitial = new GameObject("HouseInterstitial");
		interstitial.SetActive(false);
		exitPanel.SetActive(false);
		resume.SetActive(false);
		interstitial.AddComponent<ButtonIconScript>();
		ExitScript exit = new GameObject("Exit").AddComponent<ExitScript>();
		exit.UIPanel = ui;
		exit.ResumePanel = resume;
		exit.exitPanel = exitPanel;
		exit.GUIHolder = gui;
		exit.intersitialAdxml = interstitial;
		Host.Frame();
		return exit;
	}

	bool ExitScreen => exitPanel.activeSelf && !ui.activeSelf && !resume.activeSelf && !gui.activeSelf;

	[Fact]
	public void EscapeOnHomeScreenShowsReadyAdThenExitScreen()
	{
		ExitScript exit = Exit();
		AdmobAdsDisplaying.loadAd();
		Press(KeyCode.Escape);
		Assert.True(exit.exited);
		Assert.False(AdmobAdsDisplaying.showAds);
		Host.Frame();
		Assert.True(ExitScreen);
		exit.CancelExit();
		Assert.False(exitPanel.activeSelf || exit.exited);
		Assert.True(ui.activeSelf && gui.activeSelf);
		exit.Exit();
		Assert.True(Host.quit);
	}

	[Fact]
	public void EscapeWithoutReadyAdShowsExitScreenAtOnce()
	{
		WithoutAds(() =>
		{
			ExitScript exit = Exit();
			AdmobAdsDisplaying.loadAd();
			Press(KeyCode.Escape);
			Assert.True(ExitScreen);
		});
	}

	[Fact]
	public void EscapeAfterPlayOrReloadButtonReloadsLevelZero()
	{
		int builds = 0;
		// Level 0 is replaced by a counter, so each reload of level zero shows up as one more
		// build.
		Host.levels[0] = () => builds++;
		ExitScript exit = Exit();
		ExitScript.isplaybtnclicked = true;
		Press(KeyCode.Escape);
		Assert.Equal(1, builds);
		// The reload destroyed the exit object, so its implicit bool is false, but its fields can
		// still be read on the same reference.
		Assert.False(exit);
		Assert.False(exit.exited);
		exit = Exit();
		exit.ReloadBtn();
		Host.Frame();
		Assert.Equal(2, builds);
	}

	[Fact]
	public void LosingFocusPausesGameAndPlayingSoundsUntilResume()
	{
		ExitScript exit = Exit();
		AudioSource playing = Ride.Sound(new GameObject("Music"), 10), idle = Ride.Sound(new GameObject("Idle"), 10);
		playing.Play();
		Host.LoseFocus();
		Assert.True(exit.isPaused);
		Assert.False(playing.isPlaying);
		Assert.True(resume.activeSelf && !ui.activeSelf && !gui.activeSelf && !exitPanel.activeSelf);
		Host.Frame();
		Assert.Equal(0, Time.timeScale);
		exit.Resume();
		Assert.True(playing.isPlaying);
		Assert.False(idle.isPlaying);
		Assert.True(ui.activeSelf && !resume.activeSelf);
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		// A sound that other code pauses after Resume stays paused through the next pause.
		playing.Pause();
		Host.LoseFocus();
		exit.Resume();
		Assert.False(playing.isPlaying);
	}

	[Fact]
	public void EscapeWhileHouseInterstitialShowsOnlyClosesIt()
	{
		ExitScript exit = Exit();
		interstitial.SetActive(true);
		Assert.True(ButtonIconScript.interstitialAdsShowing);
		Host.LoseFocus();
		Assert.False(exit.isPaused);
		Press(KeyCode.Escape);
		Host.Frame();
		Assert.False(interstitial.activeSelf);
		Assert.False(ButtonIconScript.interstitialAdsShowing || ExitScript.backpressed || exit.exited);
		Assert.False(exitPanel.activeSelf);
	}

	[Fact]
	public void AnalyticsTestButtonsLogTheirEventsAndEscapeQuits()
	{
		new GameObject("Flurry").AddComponent<FlurryAnalyticsTest>();
		var records = FlurryAnalytics.Instance().records;
		// Three buttons share a 768-pixel row with four 10-pixel gaps, so each is (768 - 40) / 3,
		// about 242.67 wide. The columns start at 10, 20 + w and 30 + 2w, and Button clicks the
		// centre of a column, 30 below the row's top.
		float w = (768 - 40) / 3f;
		void Button(float x, float y) => Click(x + w / 2, y + 30);

		Button(10, 100);
		Assert.Equal("TEST_EVENT_NO_PARAMS_Android", records[^1].name);
		Button(20 + w, 100);
		Assert.Equal("val1", records[^1].parameters["key1"]);
		Assert.False(records[^1].timed);
		Button(30 + 2 * w, 100);
		FlurryAnalytics.Record timed = records[^1];
		Button(10, 200);
		FlurryAnalytics.Record timedWithParams = records[^1];
		Assert.Equal("val2", timedWithParams.parameters["key2"]);
		// One second of game time passes before the next click ends the first timed event, so its
		// length must fall between 1 and 1.1 seconds.
		Host.Run(1);
		Button(20 + w, 200);
		Assert.InRange(timed.length.Value, 1, 1.1f);
		Assert.Null(timedWithParams.length);
		Button(30 + 2 * w, 200);
		Assert.NotNull(timedWithParams.length);
		Assert.Equal("end_val0", timedWithParams.endParameters["end_key0"]);

		Press(KeyCode.Escape);
		Assert.True(Host.quit);
	}
}
