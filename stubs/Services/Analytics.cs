// Stand-in for the analytics service: each reported event is written to the log.
using UnityEngine;

public class AnalyticsService : MonoBehaviour
{
	public void ReportEvent(string category, string action)
	{
		Debug.Log("[Analytics] " + category + " " + action);
	}

	public void ReportEvent(string category, string action, long value)
	{
		Debug.Log("[Analytics] " + category + " " + action + " " + value);
	}
}
