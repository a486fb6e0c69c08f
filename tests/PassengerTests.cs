/*
 * Exercises passenger spawning, boarding and alighting, and the luggage components. The
 * constructor builds a full ride with Ride.Build and runs one frame, so start-up code has run
 * before each test. Passengers are spawned by sending Spawn to the tracks object and found again
 * by their Passenger1 to Passenger4 tags. Boarding and alighting are driven by setting
 * stopTrain.stoppoint and tapping a passenger, with Host.RunUntil stepping frames until the
 * train's Play flag returns. The luggage tests build their own bags, trunk and sound, then check
 * dragging, packing and the collision sound.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PassengerTests : EngineTest
{
	readonly Ride ride;

	public PassengerTests()
	{
		ride = Ride.Build();
		Host.Frame();
	}

	/// <summary>
	/// Looks up each tag in order from 1 to 4 and drops the ones not found, so the array is ordered
	/// by tag number and holds at most four objects.
	/// </summary>
	static GameObject[] Passengers() =>
		Enumerable.Range(1, 4).Select(n => GameObject.FindGameObjectWithTag("Passenger" + n)).Where(p => p != null).ToArray();

	/// <summary>
	/// Sends Spawn repeatedly until the wanted tag exists, because one call is expected to create
	/// only one of the two pairs. The extra frame lets the new passenger start up.
	/// </summary>
	GameObject Spawn(int n)
	{
		while (GameObject.FindGameObjectWithTag("Passenger" + n) == null) ride.tracks.SendMessage("Spawn");
		Host.Frame();
		return GameObject.FindGameObjectWithTag("Passenger" + n);
	}

	[Fact]
	public void SpawnAlternatesPairsAndStopsWhenAllFourExist()
	{
		// The first call is expected to create one pair, either 1 and 3 or 2 and 4, and the second
		// call creates the other pair.
		ride.tracks.SendMessage("Spawn");
		string[] first = Passengers().Select(p => p.tag).ToArray();
		Assert.True(first.SequenceEqual(new[] { "Passenger1", "Passenger3" }) || first.SequenceEqual(new[] { "Passenger2", "Passenger4" }));
		ride.tracks.SendMessage("Spawn");
		Assert.Equal(4, Passengers().Length);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Passenger1").GetComponent<passengerwalk>());
		Assert.NotNull(GameObject.FindGameObjectWithTag("Passenger2").GetComponent<Passenger2>());
		Assert.NotNull(GameObject.FindGameObjectWithTag("Passenger3").GetComponent<Passenger3>());
		Assert.NotNull(GameObject.FindGameObjectWithTag("Passenger4").GetComponent<Passenger4>());
		Assert.Equal("Man(Clone)", Passengers()[0].name);
		// A third call with all four passengers present must add nothing, so the count of
		// Man(Clone) animations stays at four.
		ride.tracks.SendMessage("Spawn");
		Assert.Equal(4, Object.FindObjectsOfType<Animation>().Count(a => a.name == "Man(Clone)"));
	}

	// Boards at its stop: the train waits while it walks, then it sits in the car and the train is free.
	void Board(GameObject passenger, int stop)
	{
		// The stop is set before the tap. While the passenger walks, Play must be off and Walk
		// must be playing.
		ride.stopTrain.stoppoint = stop;
		Ride.Tap(passenger.transform.position);
		Assert.False(ride.speed.Play);
		Assert.True(passenger.GetComponent<Animation>().IsPlaying("Walk"));
		// The assert fails unless Play is back on within 30 seconds of simulated time.
		Assert.True(Host.RunUntil(() => ride.speed.Play, 30));
		Assert.Same(ride.car.transform, passenger.transform.parent);
		Assert.True(passenger.GetComponent<Animation>().IsPlaying("Idle"));
	}

	/// <summary>
	/// Passengers 1 and 2 board at stop 1, and passengers 3 and 4 board at stop 2.
	/// </summary>
	[Theory]
	[InlineData(1, 1)]
	[InlineData(2, 1)]
	[InlineData(3, 2)]
	[InlineData(4, 2)]
	public void PassengerBoardsAtItsStopAndSpeaksOnSecondTap(int n, int stop)
	{
		GameObject passenger = Spawn(n);
		Board(passenger, stop);
		// A second tap on a seated passenger is expected to show the balloon and its dialogue
		// text, and the balloon hides again within 1.6 seconds.
		Ride.Tap(passenger.transform.position);
		Assert.True(ride.balloon.GetComponent<SpriteRenderer>().enabled);
		Assert.True(ride.balloon.transform.Find("PassengerDialogue").GetComponent<MeshRenderer>().enabled);
		Host.Run(1.6f);
		Assert.False(ride.balloon.GetComponent<SpriteRenderer>().enabled);
	}

	[Theory]
	[InlineData(3, 545.69f, 933.21f)]
	[InlineData(4, 554.85f, 954.77f)]
	public void PassengerSpawnedFacingForwardStillWalksToItsSeat(int n, float x, float z)
	{
		GameObject passenger = Spawn(n);
		// Resetting the rotation to identity checks that the walk to the seat does not depend on
		// which way the passenger faced when it spawned. The expected x and z are fixed world
		// coordinates.
		passenger.transform.rotation = Quaternion.identity;
		Board(passenger, 2);
		Assert.Equal(x, passenger.transform.position.x, 2);
		Assert.Equal(z, passenger.transform.position.z, 2);
	}

	[Theory]
	[InlineData(1, 1, 546, 946)]
	[InlineData(2, 1, 554, 946)]
	[InlineData(3, 2, 1915, 598)]
	[InlineData(4, 2, 1914, 589)]
	public void PassengerAlightsCheersOnceAndLeaves(int n, int stop, float x, float z)
	{
		GameObject passenger = Spawn(n);
		Board(passenger, stop);
		// The train carries it round the loop to the other station.
		ride.car.transform.rotation = Quaternion.Euler(0, 180, 0);
		// Moves the car by the difference between the target point and the passenger's current x
		// and z. The seated passenger, parented to the car, therefore lands exactly on that point
		// and keeps its height.
		ride.car.transform.position += new Vector3(x, 0, z) - new Vector3(passenger.transform.position.x, 0, passenger.transform.position.z);
		// 3 - stop picks the other station: stop 1 gives 2, and stop 2 gives 1.
		ride.stopTrain.stoppoint = 3 - stop;
		Ride.Tap(passenger.transform.position);
		Assert.Null(passenger.transform.parent);
		int cheers = 0;
		bool cheering = false, freed = false;
		// Counts each rising edge of the Cheer animation until the passenger is destroyed, waiting
		// up to 60 seconds. freed records that Play came back after the first cheer while the
		// passenger still existed.
		Assert.True(Host.RunUntil(() =>
		{
			// Uses Unity's object-to-bool conversion, so a destroyed passenger reads as false
			// instead of throwing.
			bool now = passenger && passenger.GetComponent<Animation>().IsPlaying("Cheer");
			if (now && !cheering) cheers++;
			cheering = now;
			if (ride.speed.Play && cheers == 1) freed = freed || passenger;
			return !passenger;
		}, 60));
		Assert.Equal(1, cheers);
		Assert.True(freed);
		Assert.True(ride.speed.Play);
	}

	[Fact]
	public void GenerateShufflesLuggageAndResetsCameras()
	{
		GameObject all = Ride.Make("AllLuggage", new Vector3(905, 22, 1378));
		for (int i = 0; i < 5; i++) Ride.Make("Bag" + i, new Vector3(i, 0, 0), all).AddComponent<Rigidbody>();
		CreateLuggage create = ride.tracks.AddComponent<CreateLuggage>();
		create.AllLuggage = all.transform;
		create.cam1 = ride.stopCams[0].GetComponent<Camera>();
		create.cam2 = ride.stopCams[1].GetComponent<Camera>();
		create.cam3 = ride.stopCams[2].GetComponent<Camera>();
		create.cam4 = ride.stopCams[3].GetComponent<Camera>();
		// Moving stop camera 4 to the origin lets the test see Generate put it back at its fixed
		// position and a yaw of 128.
		ride.stopCams[3].transform.position = Vector3.zero;
		Host.Frame();
		// A fixed seed makes the shuffle repeatable. The checks require the bags to end in a
		// permutation of x 0 to 4 that differs from the original order.
		Random.InitState(1);
		ride.tracks.SendMessage("Generate");
		float[] xs = Enumerable.Range(0, 5).Select(i => all.transform.GetChild(i).localPosition.x).ToArray();
		Assert.Equal(new float[] { 0, 1, 2, 3, 4 }, xs.OrderBy(x => x));
		Assert.NotEqual(new float[] { 0, 1, 2, 3, 4 }, xs);
		Assert.True(ride.stopCams[3].transform.position == new Vector3(493, 33.8f, 950.8f));
		Assert.Equal(128, ride.stopCams[3].transform.localEulerAngles.y, 3);
	}

	[Fact]
	public void LuggageDraggedOnlyWhileHaltedAtLuggageStopAndUnpaused()
	{
		Camera cam = ride.stopCams[0].GetComponent<Camera>();
		GameObject bag = Ride.Make("Bag", cam.transform.position + new Vector3(0, 0, 50));
		bag.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
		dragrigidbody drag = bag.AddComponent<dragrigidbody>();
		drag.cam2 = cam;
		drag.Tracks = ride.tracks;
		// Slow1 followed by StobBtn halts the train at the first luggage stop, where dragging is
		// allowed.
		ride.tracks.SendMessage("Slow1");
		ride.speed.StobBtn();
		Host.Frame();

		Input.mousePosition = new Vector3(640, 384, 0);
		Input.SetMouseButton(0, true);
		// With time stopped, pressing the button must not move the bag.
		Time.timeScale = 0;
		Host.Frame();
		Assert.True(bag.transform.position == cam.transform.position + new Vector3(0, 0, 50));
		Input.mousePosition = new Vector3(840, 384, 0);
		Time.timeScale = 1;
		// Once unpaused, the bag follows the pointer. It is expected at the world point 100 units
		// in front of the camera under (840, 384), raised to 25 above the camera's height.
		Host.Frame();
		Vector3 under = cam.ScreenToWorldPoint(new Vector3(840, 384, 100));
		Assert.True(bag.transform.position == new Vector3(under.x, cam.transform.position.y + 25, under.z));
	}

	[Fact]
	public void LuggageDragIgnoredAtOtherStops()
	{
		GameObject bag = Ride.Make("Bag", ride.stopCams[1].transform.position + new Vector3(0, 0, 50));
		bag.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
		dragrigidbody drag = bag.AddComponent<dragrigidbody>();
		drag.cam2 = ride.stopCams[1].GetComponent<Camera>();
		drag.Tracks = ride.tracks;
		// Slow2 is a passenger stop, so the same drag must leave the bag where it was.
		ride.tracks.SendMessage("Slow2");
		ride.speed.StobBtn();
		Host.Frame();
		Vector3 start = bag.transform.position;
		Input.mousePosition = new Vector3(640, 384, 0);
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.mousePosition = new Vector3(840, 384, 0);
		Host.Frame();
		Assert.True(bag.transform.position == start);
	}

	[Fact]
	public void LuggagePacksInTrunkAndUnpacksOnLeaving()
	{
		GameObject outside = Ride.Make("Platform", Vector3.zero), trunk = Ride.Make("Trunk", new Vector3(10, 0, 0));
		trunk.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
		trunk.GetComponent<BoxCollider>().isTrigger = true;
		luggagetrigger trigger = trunk.AddComponent<luggagetrigger>();
		trigger.parent1 = outside.transform;
		trigger.parent2 = trunk.transform;
		GameObject bag = Ride.Make("Bag", Vector3.zero, outside);
		bag.tag = "Luggage";
		bag.AddComponent<BoxCollider>();
		bag.AddComponent<Rigidbody>();
		// Moving the bag into the trunk's trigger is expected to retag it PackedLuggage and parent
		// it to the trunk. Moving it back out reverses both changes.
		bag.transform.position = new Vector3(10, 0, 0);
		Host.Frame();
		Assert.Equal("PackedLuggage", bag.tag);
		Assert.Same(trunk.transform, bag.transform.parent);
		bag.transform.position = new Vector3(20, 0, 0);
		Host.Frame();
		Assert.Equal("Luggage", bag.tag);
		Assert.Same(outside.transform, bag.transform.parent);
	}

	[Fact]
	public void LuggageStrikingLuggagePlaysItsSoundWithoutRestarting()
	{
		AudioSource sound = Ride.Sound(Ride.Make("LuggageSound", Vector3.zero), 2);
		GameObject[] bags = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			bags[i] = Ride.Make("Bag" + i, new Vector3(i * 5, 0, 0));
			bags[i].tag = i == 2 ? "PackedLuggage" : "Luggage";
			bags[i].AddComponent<BoxCollider>();
			bags[i].AddComponent<Rigidbody>();
			bags[i].AddComponent<LuggageCollision>().LuggageSound = sound;
		}
		// Bag 1 is pushed into bag 0 to start the sound. Half a second later a packed bag striking
		// bag 1 must not restart the sound, so its time stays between 0.5 and 1 and playback ends
		// by the final check.
		bags[1].GetComponent<Rigidbody>().velocity = new Vector3(-10, 0, 0);
		Assert.True(Host.RunUntil(() => sound.isPlaying, 1));
		Host.Run(0.5f);
		bags[2].transform.position = bags[1].transform.position;
		Host.Frame();
		Assert.InRange(sound.time, 0.5f, 1);
		Host.Run(2);
		Assert.False(sound.isPlaying);
	}
}
