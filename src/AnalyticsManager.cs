using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records screens and events. The analytics service is absent here, so they are written to the
/// log; the parameters added before an event are sent with it.
/// </summary>
public static class AnalyticsManager
{
	private static Dictionary<string, string> eventParams = new Dictionary<string, string>();

	public static void LogScreen(string screenName)
	{
		Debug.Log("Analytics screen: " + screenName);
	}

	public static void AddEventParam(string key, string value)
	{
		eventParams[key] = value;
	}

	public static void LogEvent(string eventName)
	{
		List<string> parameters = new List<string>();
		foreach(KeyValuePair<string, string> pair in eventParams)
		{
			parameters.Add(pair.Key + "=" + pair.Value);
		}
		Debug.Log("Analytics event: " + eventName + (parameters.Count > 0 ? " (" + string.Join(", ", parameters) + ")" : ""));
		eventParams.Clear();
	}
}
