/*
 * Tests for the start screen, the loading screen and the forwarder, run through a simulated host
 * whose Frame, Run and RunUntil calls advance frames and game time. One test follows the start
 * screen from the logo's end, through the filling play button and the delayed steam sound, to
 * handing control to the ride. Other tests cover the logo's sounds, the balloon push and the promo
 * link, then check that the loading screen keeps one instance across level loads and that the
 * forwarder loads level one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : EngineTest
{
	[Fact]
	public void StartScreenFillsPlayThenMovesIntoTheRide()
	{
		// The ride's speed, animation and camera input start disabled, so the later asserts show
		// the start screen turned each one back on.
		Ride ride = Ride.Build();
		ride.speed.enabled = false;
		ride.animation.enabled = false;
		MouseRotating orbit = ride.cam1.GetComponent<MouseRotating>();
		orbit.enabled = false;
		PinchZoom pinch = ride.cam1.AddComponent<PinchZoom>();
		pinch.enabled = false;
		GameObject screen = new GameObject("StartScreen"), gui = new GameObject("GUI"), panel = new GameObject("MainScenePanel");
		// GUI and panel start inactive, so their activation can be checked when the screen closes.
		gui.SetActive(false);
		panel.SetActive(false);
		Ride.Sound(screen, 1);
		StartScreenLogo logo = screen.AddComponent<StartScreenLogo>();
		logo.GUI = gui;
		logo.MainScenePanel = panel;
		logo.tracks = ride.tracks;
		logo.BalloonParent = new GameObject("Balloons");
		logo.startHeli = new GameObject("Heli");
		logo.NextHeli = new GameObject("NextHeli");
		logo.NextHeli.AddComponent<Animator>().enabled = false;
		logo.PlayBtn = new GameObject("PlayBtn");
		logo.PlayBtn.AddComponent<Image>().fillAmount = 0;
		logo.PlayBtn.AddComponent<Button>().enabled = false;
		logo.PlaybtnSound = AudioClip.Create("play", 44100, 1, 44100, false);
		logo.SteamSound = Ride.Sound(new GameObject("Steam"), 5);
		logo.SmokeEffect = new GameObject("Smoke").AddComponent<ParticleSystem>();
		Host.Frame();

		screen.SendMessage("LogoCompleted");
		// Half a second after LogoCompleted the fill reads 0.5, so the fill rises about one unit
		// per second. At 1.05 seconds the button has become clickable.
		Host.Run(0.5f);
		Assert.Equal(0.5f, logo.PlayBtn.GetComponent<Image>().fillAmount, 1);
		Assert.False(logo.PlayBtn.GetComponent<Button>().enabled);
		Host.Run(0.55f);
		Assert.True(logo.PlayBtn.GetComponent<Button>().enabled);

		// An ad load comes first, so the showAds check after Play tests the state that Play
		// leaves.
		AdmobAdsDisplaying.loadAd();
		logo.Play();
		Assert.False(AdmobAdsDisplaying.showAds);
		Assert.Same(logo.PlaybtnSound, screen.GetComponent<AudioSource>().clip);
		Assert.True(screen.GetComponent<AudioSource>().isPlaying);
		Assert.False(logo.PlayBtn.activeSelf);
		Assert.True(ExitScript.isplaybtnclicked);
		// The steam sound is still silent 0.9 seconds after Play but playing by 1.1 seconds.
		Host.Run(0.9f);
		Assert.False(logo.SteamSound.isPlaying);
		Host.Run(0.2f);
		Assert.True(logo.SteamSound.isPlaying);

		Assert.True(Host.RunUntil(() => !screen.activeSelf, 3));
		Assert.True(ride.cam1.transform.localPosition == new Vector3(-225, -22, 30));
		Assert.True(logo.SmokeEffect.isPlaying && gui.activeSelf && panel.activeSelf);
		Assert.True(orbit.enabled && pinch.enabled && ride.speed.enabled && ride.animation.enabled);
		Assert.True(logo.NextHeli.GetComponent<Animator>().enabled);
		// Objects passed to Destroy compare equal to null only after a frame has passed.
		Host.Frame();
		Assert.True(logo.BalloonParent == null && logo.startHeli == null);
		Assert.True(ride.animation.IsPlaying("ride"));
	}

	[Fact]
	public void LogoSoundsBalloonsAndPromo()
	{
		GameObject screen = new GameObject("StartScreen");
		AudioSource sound = Ride.Sound(screen, 1);
		StartScreenLogo logo = screen.AddComponent<StartScreenLogo>();
		logo.LogoStartSound = AudioClip.Create("logo", 44100, 1, 44100, false);
		logo.AlphabetSound = AudioClip.Create("abc", 44100, 1, 44100, false);
		logo.PlayBtn = new GameObject("PlayBtn");
		logo.PlayBtn.AddComponent<Image>().fillAmount = 0;
		logo.BalloonParent = new GameObject("Balloons");
		for (int i = 0; i < 6; i++) Ride.Make("Balloon" + i, Vector3.zero, logo.BalloonParent).AddComponent<Rigidbody>();
		Ride.Cam(new GameObject("Main Camera"), "MainCamera");

		logo.StartLogoSound();
		Assert.Same(logo.LogoStartSound, sound.clip);
		logo.PlayAlphaSound();
		Assert.Same(logo.AlphabetSound, sound.clip);
		Assert.True(sound.isPlaying);
		logo.AmazonPromoClicked();
		Assert.Equal("http://promo.example/nursery-rhymes/", Host.openedURL);

		// Half a second after the push, every balloon has risen, at different heights: balloon 0
		// is highest, then 2, then 1, and balloon 5 matches balloon 0.
		screen.SendMessage("PushBalloon");
		Host.Run(0.5f);
		float[] heights = Enumerable.Range(0, 6).Select(i => logo.BalloonParent.transform.GetChild(i).position.y).ToArray();
		Assert.True(heights[0] > heights[2] && heights[2] > heights[1] && heights[1] > 0);
		Assert.Equal(heights[0], heights[5]);
	}

	static LoadingScreen Loading()
	{
		GameObject o = new GameObject("Loading");
		Text text = Ride.Make("LoadingText", Vector3.zero, o).AddComponent<Text>();
		// The component is added while the object is inactive, so LoadingText is assigned before
		// activation starts it.
		o.SetActive(false);
		LoadingScreen screen = o.AddComponent<LoadingScreen>();
		screen.LoadingText = text;
		o.SetActive(true);
		return screen;
	}

	[Fact]
	public void LoadingTextKeptThroughLoadsAndSecondCopyGoes()
	{
		LoadingScreen first = Loading();
		GameObject text = first.LoadingText.gameObject;
		LoadingScreen.hide();
		Assert.False(text.activeSelf);
		LoadingScreen.show();
		Assert.True(text.activeSelf);
		// Making a second copy hides the first copy's text.
		LoadingScreen second = Loading();
		Assert.False(text.activeSelf);
		// After a level load, only the first copy remains and is still the shared instance.
		Application.LoadLevel(1);
		Host.Frame();
		Assert.True(first && !second);
		Assert.Same(first, LoadingScreen.instance);
		LoadingScreen.show();
		Assert.True(text.activeSelf);
	}

	[Fact]
	public void ForwarderLoadsLevelOne()
	{
		bool built = false;
		// A level-one builder is registered, so the test can see that the load ran.
		Host.levels[1] = () => built = true;
		GameObject forwarder = new GameObject("Forwarder");
		forwarder.AddComponent<LoadDemo2>();
		Host.Frame();
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(built);
		// The forwarder object no longer exists after the load.
		Assert.False(forwarder);
	}
}
