using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds in code the objects of the train scene that one ride needs, sets their
/// fields as the scene would, and feeds the player's input.
/// </summary>
public class Ride
{
	public GameObject tracks, cam1, insideCam, driver, levercam, arrow, stopbtn, viewbtn, whistlebtn, car, balloon, character;
	public GameObject[] stopCams = new GameObject[4];
	public speed speed;
	public StopTrain stopTrain;
	public Animation animation;
	public Animator[] wheels;
	public Sprite whistleIdle, whistlePressed, viewIdle, viewPressed;

	public static GameObject Make(string name, Vector3 position, GameObject parent = null)
	{
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.localPosition = position;
		return o;
	}

	public static AnimationClip Clip(string name, float length, WrapMode wrapMode, params (float time, string function)[] events)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length, wrapMode = wrapMode };
		foreach (var e in events) clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.function });
		return clip;
	}

	public static Animation Animate(GameObject o, params AnimationClip[] clips)
	{
		Animation animation = o.AddComponent<Animation>();
		foreach (AnimationClip c in clips) animation.AddClip(c, c.name);
		animation.clip = clips[0];
		animation.Play(clips[0].name);
		return animation;
	}

	public static AudioSource Sound(GameObject o, float seconds, bool loop = false)
	{
		AudioSource source = o.AddComponent<AudioSource>();
		source.clip = AudioClip.Create(o.name, (int)(seconds * 44100), 1, 44100, false);
		source.loop = loop;
		return source;
	}

	public static Sprite Art() => Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);

	public static Camera Cam(GameObject o, string tag = "Untagged")
	{
		o.tag = tag;
		return o.AddComponent<Camera>();
	}

	public static Ride Build()
	{
		Ride r = new Ride();
		r.tracks = new GameObject("tracks");
		r.tracks.SetActive(false);
		r.animation = Animate(r.tracks, Clip("ride", 20, WrapMode.Loop, (0.5f, "Spawn"), (1, "Spawn"), (3, "Slow2"), (3.5f, "RotPoint"), (5, "passstop2")));

		r.cam1 = Make("Main Camera", new Vector3(0, 20, -10));
		Cam(r.cam1, "MainCamera");
		r.insideCam = Make("InsideCam", new Vector3(0, 3, 0));
		Cam(r.insideCam);
		r.insideCam.SetActive(false);
		r.driver = Make("Driver", Vector3.zero);
		Vector3[] poses = { new Vector3(836.78f, 74.2f, 1375), new Vector3(1911.7f, 36.3f, 515.7f), new Vector3(2073, 70, 595), new Vector3(470.6f, 35.0f, 946) };
		for (int i = 0; i < 4; i++)
		{
			r.stopCams[i] = Make("cam2stop" + (i + 1), poses[i]);
			Cam(r.stopCams[i], "MainCamera");
		}
		r.stopCams[1].transform.rotation = Quaternion.identity;

		r.levercam = Make("LeverCamera", new Vector3(0, 0, -10));
		Cam(r.levercam).orthographic = true;
		GameObject meter = Make("meter500", new Vector3(-2.5f, 2.5f, 0));
		meter.AddComponent<BoxCollider2D>().size = new Vector2(5, 5);
		r.arrow = Make("SpeedArrow", Vector3.zero);

		GameObject smoke = Make("Smoke", Vector3.zero);
		smoke.AddComponent<ParticleSystem>();
		GameObject boiler = Make("Boiler", Vector3.zero);
		Animate(boiler, Clip("boiler", 1, WrapMode.Loop));
		r.wheels = new[] { Make("Wheel1", Vector3.zero).AddComponent<Animator>(), Make("Wheel2", Vector3.zero).AddComponent<Animator>() };
		AudioSource engine = Sound(Make("EngineSound", Vector3.zero), 1, true);
		AudioSource whistle = Sound(Make("WhistleSound", Vector3.zero), 2);

		r.whistlebtn = Make("WhistleBtn", Vector3.zero);
		r.whistlebtn.AddComponent<Button>().image = r.whistlebtn.AddComponent<Image>();
		r.viewbtn = Make("ViewBtn", Vector3.zero);
		r.viewbtn.AddComponent<Image>();
		r.stopbtn = Make("StopBtn", Vector3.zero);
		r.stopbtn.SetActive(false);

		r.car = Make("Torus_002", Vector3.zero);
		r.balloon = Make("Talk-Ballon500", Vector3.zero);
		r.balloon.AddComponent<SpriteRenderer>().enabled = false;
		Make("PassengerDialogue", Vector3.zero, r.balloon).AddComponent<MeshRenderer>().enabled = false;
		r.character = Make("Man", new Vector3(0, -1000, 0));
		Animate(r.character, Clip("Idle", 1, WrapMode.Loop), Clip("Walk", 1, WrapMode.Loop), Clip("Cheer", 1, WrapMode.Once));
		r.character.AddComponent<BoxCollider>().size = new Vector3(2, 4, 2);

		MouseRotating orbit = r.cam1.AddComponent<MouseRotating>();
		orbit.target = r.car.transform;
		orbit.Train = r.tracks.transform;
		r.stopTrain = r.tracks.AddComponent<StopTrain>();
		r.stopTrain.cam1 = r.cam1;
		r.stopTrain.cam2stop1 = r.stopCams[0];
		r.stopTrain.cam2stop2 = r.stopCams[1];
		r.stopTrain.EngineSound = engine;
		r.stopTrain.wheelController = r.wheels;
		rotcam rot = r.tracks.AddComponent<rotcam>();
		rot.cam2stop1 = r.stopCams[0];
		rot.cam2stop2 = r.stopCams[1];
		rot.cam2stop3 = r.stopCams[2];
		rot.cam2stop4 = r.stopCams[3];
		r.tracks.AddComponent<SpawnPassenger>().Characters = new[] { r.character };

		speed s = r.speed = r.tracks.AddComponent<speed>();
		s.cam1 = r.cam1;
		s.cam2stop1 = r.stopCams[0];
		s.cam2stop2 = r.stopCams[1];
		s.cam2stop3 = r.stopCams[2];
		s.cam2stop4 = r.stopCams[3];
		s.InsideCam = r.insideCam;
		s.smokepart = smoke;
		s.Driver = r.driver;
		s.levercam = r.levercam.GetComponent<Camera>();
		s.SpeedArrow = r.arrow.transform;
		s.EngineSound = engine;
		s.WhistleSound = whistle;
		s.wheelController = r.wheels;
		s.Boiler = boiler;
		s.WhistlePressed = r.whistlePressed = Art();
		s.WhistleIdle = r.whistleIdle = Art();
		s.ViewPressed = r.viewPressed = Art();
		s.ViewIdle = r.viewIdle = Art();
		s.whistlebtn = r.whistlebtn;
		s.viewbtn = r.viewbtn;
		s.stopbtn = r.stopbtn;
		r.tracks.SetActive(true);
		return r;
	}

	/// <summary>Holds the mouse on the lever where the arrow points at this angle (z, in degrees).</summary>
	public void Drag(float angle)
	{
		Vector3 point = arrow.transform.position + new Vector3((float)System.Math.Sin(angle * System.Math.PI / 180), (float)System.Math.Cos(angle * System.Math.PI / 180), 0) * 4;
		Input.mousePosition = levercam.GetComponent<Camera>().WorldToScreenPoint(point);
		Input.SetMouseButton(0, true);
		Host.Frame();
	}

	public static void Release()
	{
		Input.SetMouseButton(0, false);
		Host.Frame();
	}

	/// <summary>A tap on what the main camera shows at this point.</summary>
	public static void Tap(Vector3 world)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(world);
		Input.SetMouseButton(0, true);
		Host.Frame();
		Release();
	}

	public float trainSpeed => animation["ride"].speed;
}
