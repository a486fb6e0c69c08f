using UnityEngine;

/// <summary>
/// One ride: the lever into the fastest band, the slow zone of a passenger station, the Stop button,
/// the halt, and a passenger who boards.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Ride ride = Ride.Build();
		Host.Frame();

		ride.Drag(340);
		Ride.Release();
		Debug.Log("1. Lever in the fastest band: train speed " + ride.trainSpeed + ", engine pitch " + ride.speed.EngineSound.pitch);

		Host.RunUntil(() => ride.stopbtn.activeSelf, 30);
		Debug.Log("2. Slow zone of station " + ride.stopTrain.slowpoint + ": the stop button shows");

		ride.speed.StobBtn();
		Host.Frame();
		FlurryAnalytics.Record analytics = FlurryAnalytics.Instance().records[FlurryAnalytics.Instance().records.Count - 1];
		Debug.Log("3. Stop button: camera " + Camera.main.name + ", analytics event \"" + analytics.name + "\"");

		Host.RunUntil(() => ride.stopTrain.stoppoint != 0, 30);
		Debug.Log("4. At the station: stop point " + ride.stopTrain.stoppoint + ", train speed " + ride.trainSpeed + ", engine playing " + ride.speed.EngineSound.isPlaying);

		GameObject passenger = GameObject.FindGameObjectWithTag("Passenger1");
		Ride.Tap(passenger.transform.position);
		Debug.Log("5. Passenger " + passenger.name + " tapped: the train waits (Play " + ride.speed.Play + ")");
		Host.RunUntil(() => passenger.transform.parent == ride.car.transform && ride.speed.Play, 60);
		Debug.Log("   Seated in " + passenger.transform.parent.name + ": the train is free again (Play " + ride.speed.Play + ")");
	}
}
