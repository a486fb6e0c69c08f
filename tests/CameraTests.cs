/*
 * Drives the camera components with simulated touches and frames, then checks angles, field of
 * view and positions after each step. Each Fingers call sets the touches and runs one frame, so
 * successive calls form a gesture. The Train helper gives the orbit and inside-view components a
 * disabled speed component to read. Several tests end by setting timeScale to zero to show that
 * input is then ignored.
 */
using UnityEngine;
using Xunit;

public class CameraTests : EngineTest
{
	// A train whose speed script only lends its flags.
	static Transform Train()
	{
		GameObject train = new GameObject("tracks");
		train.AddComponent<speed>().enabled = false;
		return train.transform;
	}

	/// <summary>
	/// One call is one frame of touch input, so a drag is two calls with the finger moved between
	/// them.
	/// </summary>
	static void Fingers(params Vector2[] points)
	{
		Input.SetTouches(points);
		Host.Frame();
	}

	[Fact]
	public void IntroOrbitCirclesOnceThenOneFingerOrbitsWithinPitchLimits()
	{
		GameObject cam = Ride.Make("Main Camera", Vector3.zero);
		MouseRotating orbit = cam.AddComponent<MouseRotating>();
		orbit.target = Ride.Make("Car", new Vector3(5, 0, 5)).transform;
		orbit.Train = Train();
		Host.Frame();
		// The intro orbit is switched on only after one frame has run. The checks expect half a
		// turn (x of 180) by 4.5 seconds, with the camera near (5, 20, 15): ten units behind the
		// car on z and twenty up.
		orbit.rotFirstTime = true;
		Host.Run(4.5f);
		Assert.Equal(180, orbit.x, 0);
		Assert.True(Vector3.Distance(cam.transform.position, new Vector3(5, 20, 15)) < 0.2f);
		Host.Run(5);
		Assert.False(orbit.isFirstTime);
		Assert.False(orbit.rotFirstTime);

		Fingers(new Vector2(100, 100));
		// Moving the finger from y 100 to y -900, a 1000-pixel drag, is expected to pitch the
		// camera to its 80-degree limit and to keep canleverRot off while dragging.
		Fingers(new Vector2(100, -900));
		Assert.Equal(80, cam.transform.eulerAngles.x, 2);
		Assert.False(orbit.canleverRot);
		// Dragging 2000 pixels the other way is expected to stop at 340, that is -20 degrees,
		// while the camera stays 10 units from the target.
		Fingers(new Vector2(100, 1100));
		Assert.Equal(340, cam.transform.eulerAngles.x, 2);
		Assert.Equal(10, Vector3.Distance(cam.transform.position, orbit.target.position), 3);
		// A frame with the finger held still is expected to turn canleverRot back on.
		Fingers(new Vector2(100, 1100));
		Assert.True(orbit.canleverRot);
		// With time stopped, the same large drag must leave the pitch at 340.
		Time.timeScale = 0;
		Fingers(new Vector2(100, -900));
		Assert.Equal(340, cam.transform.eulerAngles.x, 2);
	}

	[Fact]
	public void PinchChangesFieldOfViewWithinLimitsWhileUnpaused()
	{
		Camera cam = Ride.Cam(Ride.Make("Main Camera", Vector3.zero));
		PinchZoom pinch = cam.gameObject.AddComponent<PinchZoom>();
		pinch.min = 20;
		pinch.max = 80;
		// The fingers start 100 apart and then spread to 140, which is expected to give a field of
		// view of 40. Spreading to 300 apart clamps to min (20), and closing to 10 apart clamps to
		// max (80).
		Fingers(new Vector2(100, 100), new Vector2(200, 100));
		Fingers(new Vector2(100, 100), new Vector2(240, 100));
		Assert.Equal(40, cam.fieldOfView, 3);
		Fingers(new Vector2(100, 100), new Vector2(400, 100));
		Assert.Equal(20, cam.fieldOfView, 3);
		Fingers(new Vector2(100, 100), new Vector2(110, 100));
		Assert.Equal(80, cam.fieldOfView, 3);
		Time.timeScale = 0;
		Fingers(new Vector2(100, 100), new Vector2(300, 100));
		Assert.Equal(80, cam.fieldOfView, 3);
	}

	[Fact]
	public void MovingTouchRollsInsideCameraWithin85Degrees()
	{
		GameObject cam = Ride.Make("InsideCam", Vector3.zero);
		InsideViewRotation roll = cam.AddComponent<InsideViewRotation>();
		roll.Train = Train();
		roll.xSpeed = 60;
		// With xSpeed 60, a 100-pixel move is expected to roll the camera by -10, which reads back
		// as 350 in the 0 to 360 range of localEulerAngles.
		Fingers(new Vector2(100, 100));
		Fingers(new Vector2(200, 100));
		Assert.Equal(360 - 10, cam.transform.localEulerAngles.z, 2);
		// A frame with no movement keeps the roll where it is, and a huge move the other way is
		// clamped at 85 degrees.
		Fingers(new Vector2(200, 100));
		Assert.Equal(350, cam.transform.localEulerAngles.z, 2);
		Fingers(new Vector2(-10000, 100));
		Assert.Equal(85, cam.transform.localEulerAngles.z, 2);
	}

	[Fact]
	public void ObjectPinnedAtInsetFromRightEdge()
	{
		Camera cam = Ride.Cam(Ride.Make("Camera", Vector3.zero));
		GameObject pinned = Ride.Make("Promo", new Vector3(1, 2, 10));
		NTP ntp = pinned.AddComponent<NTP>();
		ntp.cam = cam;
		// With a texture 200 wide, size 4 and offset 2, the object's screen x is expected to land
		// at 1180, which is 100 pixels in from x = 1280.
		ntp.spritetexture = new Texture2D(200, 100);
		ntp.size = 4;
		ntp.offset = 2;
		// Screen y is read before the frame so the checks can show that only x changes and the
		// depth stays 10.
		float y = cam.WorldToScreenPoint(pinned.transform.position).y;
		Host.Frame();
		Vector3 screen = cam.WorldToScreenPoint(pinned.transform.position);
		Assert.Equal(1280 - 100, screen.x, 2);
		Assert.Equal(y, screen.y, 2);
		Assert.Equal(10, screen.z, 3);
	}

	[Fact]
	public void ScaledGuiButtonSwitchesViews()
	{
		// Clicks below are given in GUI coordinates at this 2560×1536 screen, and Click flips y
		// into screen space.
		Screen.width = 2560;
		Screen.height = 1536;
		GameObject driver = Ride.Make("Driver", Vector3.zero), outside = Ride.Make("Cam1", Vector3.zero), inside = Ride.Make("InsideCam", Vector3.zero);
		ViewAnimation view = Ride.Make("GUI", Vector3.zero).AddComponent<ViewAnimation>();
		view.Driver = driver;
		view.cam1 = outside;
		view.InsideCam = inside;
		view.idle = new Texture2D(1, 1);
		view.pressed = new Texture2D(1, 1);
		// A click away from the button leaves the outside camera on.
		Click(200, 900);
		Assert.True(outside.activeSelf);
		// A click on the button is expected to switch to the inside view and the pressed texture.
		// The later click at (15, 940) switches back to the outside view and the idle texture.
		Click(365, 1290);
		Assert.False(driver.activeSelf);
		Assert.False(outside.activeSelf);
		Assert.True(inside.activeSelf);
		Assert.Same(view.pressed, view.ViewTexture);
		Click(15, 940);
		Assert.True(outside.activeSelf);
		Assert.False(inside.activeSelf);
		Assert.Same(view.idle, view.ViewTexture);
	}
}
