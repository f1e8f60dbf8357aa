// Stands in for the Google Analytics plugin's GoogleAnalyticsV4, with only the members that the
// trackers call: hits are queued in order, and DispatchHits writes them to the log, not to a server.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	private readonly Queue<string> hits = new Queue<string>();

	public void LogScreen(string title)
	{
		hits.Enqueue("screen view: " + title);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		hits.Enqueue(string.Format("event: {0}, {1}, {2}, {3}", eventCategory, eventAction, eventLabel, value));
	}

	public void StartSession()
	{
		hits.Enqueue("session start");
	}

	public void StopSession()
	{
		hits.Enqueue("session end");
	}

	public void DispatchHits()
	{
		while (hits.Count > 0)
		{
			Debug.Log("Analytics hit sent, " + hits.Dequeue());
		}
	}
}
