/*
 * Checks scenery that reacts to animation events on a tracks object, along with small self-running
 * movers and toys. The constructor gives tracks a looping clip named ride, a sound and an
 * AnimationEvents component. Each test assigns the scene parts that component controls, then sends
 * it event names through SendMessage. The helpers build waypoint lists, herds of PingPongMovement
 * animals that stay disabled until an event enables them, and turning pieces that carry
 * RotElements with a particle child.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : EngineTest
{
	readonly GameObject tracks;
	readonly AnimationEvents events;

	public SceneryTests()
	{
		tracks = new GameObject("tracks");
		Ride.Animate(tracks, Ride.Clip("ride", 20, WrapMode.Loop));
		Ride.Sound(tracks, 30);
		events = tracks.AddComponent<AnimationEvents>();
	}

	/// <summary>
	/// Children are added in argument order, so each child's index matches its place in the list.
	/// </summary>
	static Transform Waypoints(params Vector3[] points)
	{
		GameObject parent = new GameObject("Waypoints");
		foreach (Vector3 p in points) Ride.Make("Point", p, parent);
		return parent.transform;
	}

	/// <summary>
	/// Every animal starts at the origin and shares one two-point path. They are disabled so that
	/// only an event sets them moving.
	/// </summary>
	static Transform Herd(string name, int count)
	{
		GameObject herd = new GameObject(name);
		Transform path = Waypoints(Vector3.zero, new Vector3(10, 0, 0));
		for (int i = 0; i < count; i++)
		{
			PingPongMovement move = Ride.Make(name + i, Vector3.zero, herd).AddComponent<PingPongMovement>();
			move.endPoint = path;
			move.enabled = false;
		}
		return herd.transform;
	}

	/// <summary>
	/// True only when every child's PingPongMovement is enabled. An empty herd counts as moving.
	/// </summary>
	static bool Moving(Transform herd) => Enumerable.Range(0, herd.childCount).All(i => herd.GetChild(i).GetComponent<PingPongMovement>().enabled);

	[Fact]
	public void HerdsMoveWithTheirSoundWhichFadesOutWhenStopped()
	{
		events.Moving_Sheep = Herd("Sheep", 2);
		events.Moving_Duck1 = Herd("Ducks", 1);
		events.Moving_Cow = Herd("Cows", 2);
		events.Moving_Duck2 = Herd("Ducks2", 1);
		events.Moving_Pig = Herd("Pigs", 1);
		// Each clip holds 44100 × 30 samples at 44100 Hz, which is 30 seconds and longer than the
		// fade.
		events.SheepSound = AudioClip.Create("baa", 44100 * 30, 1, 44100, false);
		events.CowSound = AudioClip.Create("moo", 44100 * 30, 1, 44100, false);
		AudioSource sound = tracks.GetComponent<AudioSource>();
		Host.Frame();
		// PlaySheep is expected to start the sheep and the first duck herd together with the sheep
		// clip.
		tracks.SendMessage("PlaySheep");
		Assert.True(Moving(events.Moving_Sheep) && Moving(events.Moving_Duck1));
		Assert.Same(events.SheepSound, sound.clip);
		Host.Run(0.1f);
		Assert.NotEqual(0, events.Moving_Sheep.GetChild(0).localPosition.x);
		// StopSheep halts the animals at once, but the sound fades: about half volume at 2.5
		// seconds, then silent and back at full volume by 5.1 seconds.
		tracks.SendMessage("StopSheep");
		Assert.False(events.Moving_Sheep.GetChild(0).GetComponent<PingPongMovement>().enabled);
		Host.Run(2.5f);
		Assert.Equal(0.5f, sound.volume, 1);
		Assert.True(sound.isPlaying);
		Host.Run(2.6f);
		Assert.False(sound.isPlaying);
		Assert.Equal(1, sound.volume);

		tracks.SendMessage("PlayCow");
		Assert.True(Moving(events.Moving_Cow) && Moving(events.Moving_Duck2) && Moving(events.Moving_Pig));
		Assert.Same(events.CowSound, sound.clip);
		Assert.True(sound.isPlaying);
		// StopCow stops the cows and pigs and sets dec_Volume to begin the fade.
		tracks.SendMessage("StopCow");
		Assert.False(events.Moving_Cow.GetChild(1).GetComponent<PingPongMovement>().enabled);
		Assert.False(events.Moving_Pig.GetChild(0).GetComponent<PingPongMovement>().enabled);
		Assert.True(events.dec_Volume);
	}

	[Fact]
	public void DominoesFallInAChainEndedByTheLastAndStandUpAgain()
	{
		// Each domino sits 0.8 to the right of and 2.5 below the one before it. The row is built
		// inactive and switched on once all three exist, so the Domino components start together.
		GameObject row = Ride.Make("Domino1", Vector3.zero);
		Ride.Sound(row, 1);
		row.SetActive(false);
		for (int i = 0; i < 3; i++)
		{
			GameObject d = Ride.Make("Domino", new Vector3(0.8f * i, -2.5f * i, 0), row);
			d.tag = i == 2 ? "DOMINOLast" : "DOMINO";
			d.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
			d.AddComponent<Rigidbody>();
			d.AddComponent<Domino>().enabled = false;
		}
		row.SetActive(true);
		events.Domino1 = row.transform;
		Host.Frame();
		// After half a second, the first two dominoes have lost their tag and disabled their
		// scripts, and the second falls at -20 on y. The last domino, tagged DOMINOLast, keeps its
		// tag and has no vertical speed.
		tracks.SendMessage("StartDomino1");
		Assert.True(row.GetComponent<AudioSource>().isPlaying);
		Host.Run(0.5f);
		Transform[] d3 = Enumerable.Range(0, 3).Select(i => row.transform.GetChild(i)).ToArray();
		Assert.Equal(new[] { "Untagged", "Untagged", "DOMINOLast" }, d3.Select(d => d.tag));
		Assert.All(d3, d => Assert.False(d.GetComponent<Domino>().enabled));
		Assert.Equal(-20, d3[1].GetComponent<Rigidbody>().velocity.y);
		Assert.Equal(0, d3[2].GetComponent<Rigidbody>().velocity.y);

		// ResetDomino1 is expected to restore the tags, zero the local positions and velocities,
		// and set a local x rotation of 270.
		tracks.SendMessage("ResetDomino1");
		Assert.Equal(new[] { "DOMINO", "DOMINO", "DOMINOLast" }, d3.Select(d => d.tag));
		Assert.True(d3.All(d => d.localPosition == Vector3.zero && d.GetComponent<Rigidbody>().velocity == Vector3.zero));
		Assert.Equal(270, d3[0].localEulerAngles.x, 2);
	}

	[Fact]
	public void BalloonsFlyAndStop()
	{
		events.Balloon1 = new GameObject("Balloon1");
		events.Balloon2 = new GameObject("Balloon2");
		Animator a1 = events.Balloon1.AddComponent<Animator>(), a2 = events.Balloon2.AddComponent<Animator>();
		events.Balloon1.AddComponent<StopBalloon>();
		// Balloon1_Fly sets Fly on both animators. Balloon1_Stop, sent to the first balloon
		// itself, clears Fly only there.
		tracks.SendMessage("Balloon1_Fly");
		Assert.True(a1.GetBool("Fly") && a2.GetBool("Fly"));
		events.Balloon1.SendMessage("Balloon1_Stop");
		Assert.False(a1.GetBool("Fly"));
	}

	[Fact]
	public void ShapesGrowAtTheTrainsSpeedAndShrinkBack()
	{
		GameObject shapes = new GameObject("Shapes");
		for (int i = 0; i < 7; i++)
		{
			GameObject shape = Ride.Make("Shape" + i, Vector3.zero, shapes);
			Ride.Sound(shape, 1);
			shape.AddComponent<GeometricShapes>().TrainSpeedAnimation = tracks.GetComponent<Animation>();
		}
		events.Shapes = shapes.transform;
		Transform s3 = shapes.transform.GetChild(3);
		// With the ride clip at speed 0, the shape plays its sound but stays at scale 1. At speed
		// 1 it reaches about 3.5 in one second, while the other shapes stay at 1.
		tracks.GetComponent<Animation>()["ride"].speed = 0;
		tracks.SendMessage("Inscale3");
		Assert.True(s3.GetComponent<AudioSource>().isPlaying);
		Host.Run(1);
		Assert.Equal(1, s3.localScale.x);
		tracks.GetComponent<Animation>()["ride"].speed = 1;
		Host.Run(1);
		Assert.InRange(s3.localScale.x, 3.5f, 3.6f);
		Assert.Equal(1, shapes.transform.GetChild(2).localScale.x);
		// DecScale is expected to bring the shape back to about 1 within two seconds.
		tracks.SendMessage("DecScale");
		Host.Run(2);
		Assert.InRange(s3.localScale.x, 1, 1.01f);
	}

	/// <summary>
	/// Each piece gets its own sound and a Particles child, which is handed to RotElements through
	/// its private particleWalaGm field.
	/// </summary>
	static GameObject Turning(string name, string tag, int count)
	{
		GameObject parent = new GameObject(name);
		parent.AddComponent<AudioSource>();
		for (int i = 0; i < count; i++)
		{
			GameObject piece = Ride.Make(name + i, Vector3.zero, parent);
			piece.tag = tag;
			Ride.Sound(piece, 5);
			GameObject particles = Ride.Make("Particles", Vector3.zero, piece);
			particles.AddComponent<ParticleSystem>();
			Set(piece.AddComponent<RotElements>(), "particleWalaGm", particles);
		}
		return parent;
	}

	[Fact]
	public void RainbowAndRingsTurnToTheirRotationAndBack()
	{
		events.rainbowParent = Turning("Rainbow", "Rainbow", 4);
		events.ringParent = Turning("Rings", "Ring", 11);
		Transform arc = events.rainbowParent.transform.GetChild(1), ring = events.ringParent.transform.GetChild(4);
		// Ring 4 starts at a yaw of 35, so the test can show that the turn keeps that yaw and that
		// a reset returns to it.
		ring.rotation = Quaternion.Euler(0, 35, 0);
		Host.Frame();
		// The event numbers count from 1, so RainbowRot2 turns child 1 and RingRot5 turns child 4.
		tracks.SendMessage("RainbowRot2");
		tracks.SendMessage("RingRot5");
		Assert.True(arc.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
		Host.Run(0.5f);
		// Half a second in, the arc has turned 50 of its 90 degrees with its particles playing,
		// and the ring's sound has not started. By 3 seconds the arc sits at a yaw of 90 with its
		// particles stopped, the ring sits at a pitch of 270 with its sound on, and ring 3 is
		// untouched.
		Assert.Equal(50, Quaternion.Angle(arc.rotation, Quaternion.identity), 0);
		Assert.False(ring.GetComponent<AudioSource>().isPlaying);
		Host.Run(2.5f);
		Assert.True(arc.rotation == Quaternion.Euler(0, 90, 0));
		Assert.False(arc.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
		Assert.True(ring.rotation == Quaternion.Euler(270, 35, 0));
		Assert.True(ring.GetComponent<AudioSource>().isPlaying);
		Assert.True(events.ringParent.transform.GetChild(3).rotation == Quaternion.identity);

		// The resets turn both pieces back to their starting rotations within three seconds.
		tracks.SendMessage("ResetRainbow");
		tracks.SendMessage("ResetRing");
		Host.Run(3);
		Assert.True(arc.rotation == Quaternion.identity && ring.rotation == Quaternion.Euler(0, 35, 0));

		// A reset halfway through the turn takes the arc back.
		tracks.SendMessage("RainbowRot2");
		Host.Run(0.5f);
		tracks.SendMessage("ResetRainbow");
		Host.Run(1);
		Assert.True(arc.rotation == Quaternion.identity);
	}

	[Fact]
	public void DashGroupsShowBlowApartAndGoBack()
	{
		GameObject parent = new GameObject("Dash1");
		for (int g = 0; g < 2; g++)
		{
			GameObject group = Ride.Make("Group" + g, Vector3.zero, parent);
			// The pieces are kinematic and the groups hidden until a generator event shows one.
			for (int i = 0; i < 2; i++) Ride.Make("Piece", new Vector3(i, 0, 0), group).AddComponent<Rigidbody>().isKinematic = true;
			group.SetActive(false);
		}
		events.DashingObjectsParent1 = parent.transform;
		Transform first = parent.transform.GetChild(0);
		// The first generator event shows group 0 and DashPoint throws its pieces upward.
		// ResetDashObj hides the group and restores the positions and kinematic state. Later
		// generator events show group 1, then wrap back to group 0.
		tracks.SendMessage("DashObjGeneratorPoint1");
		Assert.True(first.gameObject.activeSelf);
		tracks.SendMessage("DashPoint");
		Host.Run(0.5f);
		Assert.True(first.GetChild(1).localPosition.y > 0.5f);
		tracks.SendMessage("ResetDashObj");
		Assert.False(first.gameObject.activeSelf);
		Assert.True(first.GetChild(1).localPosition == new Vector3(1, 0, 0));
		Assert.True(first.GetChild(1).GetComponent<Rigidbody>().isKinematic);
		tracks.SendMessage("DashObjGeneratorPoint1");
		Assert.True(parent.transform.GetChild(1).gameObject.activeSelf);
		tracks.SendMessage("DashObjGeneratorPoint1");
		Assert.True(first.gameObject.activeSelf);
	}

	[Fact]
	public void PingPongMovementLoopsThroughWaypointsAndBobs()
	{
		GameObject animal = Ride.Make("Sheep", Vector3.zero);
		GameObject body = Ride.Make("Body", Vector3.zero, animal);
		PingPongMovement move = animal.AddComponent<PingPongMovement>();
		// With three points and speed 1, the animal is halfway along the second leg at 1.5
		// seconds, at (1, 0, 0.5). It reaches the third point at 2 seconds and then heads straight
		// back to the first, so at 3 seconds it is one unit along that diagonal, near (0.3, 0,
		// 0.3).
		move.endPoint = Waypoints(Vector3.zero, new Vector3(1, 0, 0), new Vector3(1, 0, 1));
		move.movSpeed = 1;
		move.isPingPong = true;
		Host.Run(1.5f);
		Assert.True(Vector3.Distance(animal.transform.localPosition, new Vector3(1, 0, 0.5f)) < 0.05f);
		Host.Run(1.5f);
		Assert.True(Vector3.Distance(animal.transform.localPosition, new Vector3(0.3f, 0, 0.3f)) < 0.05f);
		Assert.InRange(body.transform.localPosition.y, 0, 3);
		// The child body is expected to bob as PingPong(time × 10, 3), which keeps it between 0
		// and 3.
		Assert.Equal(Mathf.PingPong(Time.time * 10, 3), body.transform.localPosition.y, 3);
	}

	[Fact]
	public void MovingObjectGoesBackAndForth()
	{
		GameObject car = Ride.Make("Toy", Vector3.zero);
		Ride.Make("Body", Vector3.zero, car);
		MovingObjects move = car.AddComponent<MovingObjects>();
		move.endPoint = Ride.Make("End", new Vector3(0, 0, 2)).transform;
		move.movSpeed = 1;
		// The end point is 2 units away and the speed is 1, so the toy reaches the end at 2
		// seconds and is back at z 1.5 by 2.5 seconds. It reaches the start at 4 seconds and turns
		// again, giving z 0.5 at 4.5 seconds.
		Host.Run(2.5f);
		Assert.True(car.transform.localPosition == new Vector3(0, 0, 1.5f));
		Host.Run(2);
		Assert.True(car.transform.localPosition == new Vector3(0, 0, 0.5f));
	}

	[Fact]
	public void ToyColourPingPongs()
	{
		GameObject toy = Ride.Make("Toy", Vector3.zero);
		ColorAnimatedToy colour = toy.AddComponent<ColorAnimatedToy>();
		colour.Mat = toy.AddComponent<MeshRenderer>().material;
		// Red is expected to read 0.5 after 0.5 seconds and 0.25 after 1.25 seconds in all.
		Host.Run(0.5f);
		Assert.Equal(0.5f, colour.Mat.color.r, 2);
		Host.Run(0.75f);
		Assert.Equal(0.25f, colour.Mat.color.r, 2);
	}

	[Fact]
	public void Fire1PushesDashAndDominoDemos()
	{
		GameObject dash = new GameObject("Dash"), domino = new GameObject("Domino");
		dash.AddComponent<dashdemo>();
		Rigidbody piece = Ride.Make("Piece", Vector3.zero, dash).AddComponent<Rigidbody>();
		Rigidbody tile = domino.AddComponent<Rigidbody>();
		domino.AddComponent<DominoDemo>();
		Host.Frame();
		Assert.Equal(Vector3.zero, piece.velocity);
		// Holding the mouse button through one 0.05-second frame is expected to push the dash
		// piece upward and give the domino tile exactly 10 on y.
		Input.SetMouseButton(0, true);
		// A slow frame holds several physics steps; the press still pushes once.
		Host.Frame(0.05f);
		Assert.True(piece.velocity.y > 0);
		Assert.Equal(10, tile.velocity.y, 3);
	}

	[Fact]
	public void CarLoopsRoundItsPoints()
	{
		GameObject car = Ride.Make("Car", Vector3.zero);
		Transform path = Waypoints(Vector3.zero, new Vector3(3.5f, 0, 0), new Vector3(3.5f, 0, 3.5f));
		// The car is built inactive so that its private point list is set before its start-up code
		// runs. The NavMeshAgent is not added here, so the component is expected to supply it.
		car.SetActive(false);
		newCarNavigationScript drive = car.AddComponent<newCarNavigationScript>();
		Set(drive, "pointsArray", Enumerable.Range(0, 3).Select(i => path.GetChild(i)).ToArray());
		car.SetActive(true);
		UnityEngine.AI.NavMeshAgent agent = car.GetComponent<UnityEngine.AI.NavMeshAgent>();
		// With points 3.5 apart, the destination moves to point 1 by 0.5 seconds, point 2 by 1.5
		// seconds, point 0 by 2.5 seconds and point 1 again by 4 seconds.
		Host.Run(0.5f);
		Assert.True(agent.destination == path.GetChild(1).position);
		Host.Run(1);
		Assert.True(agent.destination == path.GetChild(2).position);
		Host.Run(1);
		Assert.True(agent.destination == path.GetChild(0).position);
		Host.Run(1.5f);
		Assert.True(agent.destination == path.GetChild(1).position);
	}

	[Fact]
	public void TappedCarDrivesThroughWaypointsThenParks()
	{
		Camera cam = Ride.Cam(Ride.Make("Cam", new Vector3(0, 0, -10)), "MainCamera");
		GameObject car = Ride.Make("Car", Vector3.zero);
		car.tag = "Cars";
		car.AddComponent<BoxCollider>();
		car.AddComponent<Rigidbody>().isKinematic = true;
		UnityEngine.AI.NavMeshAgent agent = car.AddComponent<UnityEngine.AI.NavMeshAgent>();
		agent.enabled = false;
		UnityEngine.AI.NavMeshObstacle obstacle = car.AddComponent<UnityEngine.AI.NavMeshObstacle>();
		CarNavigation2 nav = car.AddComponent<CarNavigation2>();
		nav.cam1 = cam;
		// Both waypoints are triggers. Tapping the car at the origin, seen from the camera 10
		// units back, is expected to swap the obstacle for the agent and head for the first
		// waypoint.
		nav.Target = Waypoints(new Vector3(5, 0, 0), new Vector3(5, 0, 5));
		foreach (Transform p in new[] { nav.Target.GetChild(0), nav.Target.GetChild(1) }) p.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		Ride.Tap(new Vector3(0, 0, 0));
		Assert.True(nav.tapped && agent.enabled && !obstacle.enabled);
		Assert.True(agent.destination == nav.Target.GetChild(0).position);
		Host.Run(1.5f);
		Assert.True(agent.destination == nav.Target.GetChild(1).position);
		// After 3 seconds the car has passed both waypoints and parked: tapped and the agent are
		// off, the obstacle is on, and the car is past z 3.
		Host.Run(1.5f);
		Assert.False(nav.tapped || agent.enabled);
		Assert.True(obstacle.enabled);
		Assert.True(car.transform.position.z > 3);
	}
}
