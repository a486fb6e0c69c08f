/*
 * Checks the train's lever, stop, view and whistle controls on a full ride built in the
 * constructor and advanced one frame. ride.Drag turns the lever to an angle and Ride.Release lets
 * go of it. Stations are simulated by sending Slow1 to Slow4, passstop1 to passstop4 and RotPoint
 * to the tracks object. Analytics events are checked through the newest record held by
 * FlurryAnalytics.
 */
using UnityEngine;
using Xunit;

public class RideTests : EngineTest
{
	readonly Ride ride;

	public RideTests()
	{
		ride = Ride.Build();
		Host.Frame();
	}

	FlurryAnalytics.Record LastEvent => FlurryAnalytics.Instance().records[FlurryAnalytics.Instance().records.Count - 1];

	/// <summary>
	/// Each row is one lever band with its matching boiler, wheel, pitch and smoke values: 340
	/// gives speed 0.6, 315 gives 0.4 and 290 gives 0.2.
	/// </summary>
	[Theory]
	[InlineData(340, 0.6f, 1.2f, 2f, 1.8f, 100f)]
	[InlineData(315, 0.4f, 1.0f, 1.0f, 1.4f, 50f)]
	[InlineData(290, 0.2f, 0.5f, 0.5f, 1.0f, 25f)]
	public void LeverBandSetsTrainBoilerWheelsPitchAndSmoke(float angle, float train, float boiler, float wheels, float pitch, float smoke)
	{
		// The lever first goes to 275, the lowest band, so every row starts from the same place.
		ride.Drag(275);
		ride.Drag(angle);
		Assert.Equal(train, ride.trainSpeed);
		Assert.Equal(boiler, GameObject.Find("Boiler").GetComponent<Animation>()["boiler"].speed);
		Assert.Equal(wheels, ride.wheels[1].speed);
		Assert.Equal(pitch, ride.speed.EngineSound.pitch);
		Assert.True(ride.speed.EngineSound.isPlaying);
		Assert.Equal(smoke, GameObject.Find("Smoke").GetComponent<ParticleSystem>().emissionRate);
	}

	[Fact]
	public void LowestBandIdlesOutsideSlowZone()
	{
		// 275 is the idle band, and outside a slow zone it is expected to bring the speed to 0 and
		// stop the engine sound.
		ride.Drag(340);
		ride.Drag(275);
		Assert.Equal(0, ride.trainSpeed);
		Assert.False(ride.speed.EngineSound.isPlaying);
		Assert.True(ride.cam1.activeSelf);
	}

	[Fact]
	public void FirstDragStartsIntroOrbitAndReleaseAllowsRotating()
	{
		ride.Drag(340);
		Assert.True(ride.cam1.GetComponent<MouseRotating>().rotFirstTime);
		Assert.False(ride.speed.canRotate);
		Ride.Release();
		Assert.True(ride.speed.canRotate);
	}

	[Fact]
	public void LeverIgnoresDragsOffTheMeterOrWhilePaused()
	{
		// 30 degrees is off the meter, so nothing changes. While paused, a valid drag to 340 is
		// ignored too.
		ride.Drag(30);
		Assert.Equal(0, ride.trainSpeed);
		Ride.Release();
		Time.timeScale = 0;
		ride.Drag(340);
		Assert.Equal(0, ride.trainSpeed);
	}

	[Fact]
	public void StopButtonInSlowZoneStopsAtTheStation()
	{
		ride.Drag(340);
		Ride.Release();
		// Waits up to 10 seconds for the stop button, which is expected to appear on entering slow
		// zone 2.
		Assert.True(Host.RunUntil(() => ride.stopbtn.activeSelf, 10));
		Assert.Equal(2, ride.stopTrain.slowpoint);

		// Stopping inside zone 2 is expected to drop the speed to 0.2, make stop camera 2 the main
		// camera and log Passenger stop 1. It also hides the lever camera and the stop button, and
		// turns the arrow to 90.
		ride.speed.StobBtn();
		Host.Frame();
		Assert.Equal(0.2f, ride.trainSpeed);
		Assert.Same(ride.stopCams[1].GetComponent<Camera>(), Camera.main);
		Assert.False(ride.cam1.activeSelf);
		Assert.Equal("Passenger stop 1 Android", LastEvent.name);
		Assert.False(ride.levercam.activeSelf);
		Assert.Equal(90, ride.arrow.transform.eulerAngles.z, 3);
		Assert.False(ride.stopbtn.activeSelf);

		// Once stoppoint reaches 1, the train is halted with Play on, and one more frame brings
		// the lever camera back.
		Assert.True(Host.RunUntil(() => ride.stopTrain.stoppoint == 1, 15));
		Assert.Equal(0, ride.trainSpeed);
		Assert.Equal(0, ride.wheels[0].speed);
		Assert.False(ride.speed.EngineSound.isPlaying);
		Assert.True(ride.speed.Play);
		Host.Frame();
		Assert.True(ride.levercam.activeSelf);

		// After the stop, the 290 band again gives speed 0.2 and pitch 1.0.
		ride.Drag(290);
		Assert.Equal(0.2f, ride.trainSpeed);
		Assert.Equal(1.0f, ride.speed.EngineSound.pitch);
		Assert.True(ride.speed.EngineSound.isPlaying);
	}

	[Fact]
	public void LowestBandInSlowZoneStops()
	{
		// Inside slow zone 4, the lowest band itself acts as a stop request.
		ride.tracks.SendMessage("Slow4");
		ride.Drag(275);
		Assert.True(ride.speed.stopbool);
		Assert.True(ride.stopCams[3].activeSelf);
		Assert.Equal("Passenger stop 2 Android", LastEvent.name);
	}

	[Theory]
	[InlineData(1, "passstop1", 3, "Luggage stop 1 Android")]
	[InlineData(2, "passstop2", 1, "Passenger stop 1 Android")]
	[InlineData(3, "passstop3", 4, "Luggage stop 2  DAndroid")]
	[InlineData(4, "passstop4", 2, "Passenger stop 2 Android")]
	public void EachStationHasItsCameraEventAndStopPoint(int station, string passstop, int stoppoint, string analytics)
	{
		ride.tracks.SendMessage("Slow" + station);
		ride.speed.StobBtn();
		Assert.True(ride.stopCams[station - 1].activeSelf);
		Assert.Equal(analytics, LastEvent.name);
		ride.tracks.SendMessage(passstop);
		Assert.Equal(stoppoint, ride.stopTrain.stoppoint);
	}

	[Fact]
	public void ZonePassedWithoutStopRequestDoesNotHalt()
	{
		// Passing a zone at full speed without pressing stop leaves stoppoint at 0 and speed at
		// 0.6, and hides the button again.
		ride.Drag(340);
		ride.tracks.SendMessage("Slow2");
		Host.Frame();
		Assert.True(ride.stopbtn.activeSelf);
		ride.tracks.SendMessage("passstop2");
		Host.Frame();
		Assert.Equal(0, ride.stopTrain.stoppoint);
		Assert.Equal(0.6f, ride.trainSpeed);
		Assert.False(ride.stopbtn.activeSelf);
	}

	[Fact]
	public void ViewButtonTogglesInsideAndOutside()
	{
		ride.speed.ViewBtn();
		Assert.False(ride.driver.activeSelf);
		Assert.False(ride.cam1.activeSelf);
		Assert.True(ride.insideCam.activeSelf);
		Assert.Same(ride.viewPressed, ride.viewbtn.GetComponent<UnityEngine.UI.Image>().sprite);
		// The inside view must stay on after a lever drag changes the speed.
		ride.Drag(340);
		Assert.Equal(0.6f, ride.trainSpeed);
		Assert.False(ride.cam1.activeSelf);
		Assert.True(ride.insideCam.activeSelf);
		ride.speed.ViewBtn();
		Assert.True(ride.cam1.activeSelf);
		Assert.False(ride.insideCam.activeSelf);
		Assert.Same(ride.viewIdle, ride.viewbtn.GetComponent<UnityEngine.UI.Image>().sprite);
	}

	[Fact]
	public void WhistleSpritePressedWhileItSounds()
	{
		ride.speed.WhistleBtn();
		Host.Frame();
		Assert.Same(ride.whistlePressed, ride.whistlebtn.GetComponent<UnityEngine.UI.Button>().image.sprite);
		Host.Run(2.1f);
		Assert.Same(ride.whistleIdle, ride.whistlebtn.GetComponent<UnityEngine.UI.Button>().image.sprite);
	}

	[Fact]
	public void ViewButtonHiddenWhileStopCameraShowsAndLeverCameraOnlyWhilePlay()
	{
		Assert.True(ride.viewbtn.activeSelf);
		ride.tracks.SendMessage("Slow1");
		ride.speed.StobBtn();
		Host.Frame();
		Host.Frame();
		Assert.False(ride.viewbtn.activeSelf);
		Assert.False(ride.levercam.activeSelf);
	}

	[Fact]
	public void RotPointGlidesStopCameraAfterOneSecond()
	{
		Transform cam = ride.stopCams[1].transform;
		Vector3 target = cam.position;
		// The stop camera is moved 100 units back and turned 90 degrees. After RotPoint nothing
		// moves for 0.9 seconds, and by 2 seconds the camera has closed about a quarter of the
		// distance and turned roughly 25 degrees toward identity.
		cam.position = target + new Vector3(0, 0, -100);
		cam.rotation = Quaternion.Euler(0, 90, 0);
		ride.tracks.SendMessage("Slow2");
		ride.tracks.SendMessage("RotPoint");
		Host.Run(0.9f);
		Assert.Equal(100, Vector3.Distance(cam.position, target), 3);
		Host.Run(1.1f);
		Assert.InRange(Vector3.Distance(cam.position, target), 74, 77);
		Assert.InRange(Quaternion.Angle(cam.rotation, Quaternion.identity), 89 - 25.5f, 89 - 23.5f);
	}

	/// <summary>
	/// On release the lever snaps to the notch for its range: 10 goes to 0, 30 to 37, 50 to 65 and
	/// 80 to 86.
	/// </summary>
	[Theory]
	[InlineData(10, 0)]
	[InlineData(30, 37)]
	[InlineData(50, 65)]
	[InlineData(80, 86)]
	public void LeverSnapsToNotchOnRelease(float angle, float notch)
	{
		// A box collider named meter500 gives the drag something to hit. A fresh Lever object
		// becomes the arrow so its own eulerAngles can be read back.
		Ride.Make("meter500", new Vector3(0, 2.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(10, 5, 1);
		GameObject lever = Ride.Make("Lever", Vector3.zero);
		lever.AddComponent<Lever>().levercam = ride.levercam.GetComponent<Camera>();
		ride.arrow = lever;
		ride.Drag(angle);
		Assert.Equal(angle, lever.transform.eulerAngles.z, 2);
		Ride.Release();
		Assert.Equal(notch, lever.transform.eulerAngles.z, 2);
	}
}
