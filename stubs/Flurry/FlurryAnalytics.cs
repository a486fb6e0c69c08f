// A small working replacement of the Flurry analytics SDK: it records each event, with its
// parameters, and each timed event's length in game time, prints it and keeps it readable.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAnalytics
{
	public class Record
	{
		public string name;
		public Dictionary<string, string> parameters, endParameters;
		public float start;
		public float? length;
		public bool timed;
	}

	static readonly FlurryAnalytics instance = new FlurryAnalytics();
	public readonly List<Record> records = new List<Record>();

	public static FlurryAnalytics Instance() => instance;

	public void LogEvent(string eventName) => LogEvent(eventName, null, false);
	public void LogTimedEvent(string eventName) => LogEvent(eventName, null, true);
	public void LogTimedEvent(string eventName, Dictionary<string, string> parameters) => LogEvent(eventName, parameters, true);

	public void LogEvent(string eventName, Dictionary<string, string> parameters, bool timed)
	{
		records.Add(new Record { name = eventName, parameters = parameters, timed = timed, start = Time.time });
		Debug.Log("Flurry: " + (timed ? "timed event " : "event ") + eventName + Show(parameters));
	}

	public void EndTimedEvent(string eventName) => EndTimedEvent(eventName, null);

	// Ends the open timed event of exactly this name; nothing for a name not open.
	public void EndTimedEvent(string eventName, Dictionary<string, string> parameters)
	{
		Record open = records.FindLast(r => r.timed && r.length == null && r.name == eventName);
		if (open == null) return;
		open.length = Time.time - open.start;
		open.endParameters = parameters;
		Debug.Log("Flurry: timed event " + eventName + " ended after " + open.length + " s" + Show(parameters));
	}

	static string Show(Dictionary<string, string> parameters) =>
		parameters == null ? "" : " {" + string.Join(", ", parameters) + "}";
}
