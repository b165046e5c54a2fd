using UnityEngine;

/// <summary>
/// Hands game events to the analytics service.
/// </summary>
public class OTAnalytics : MonoBehaviour
{
	public void SendEvent(string category, string action, string label)
	{
		AnalyticsService.SendEvent(category, action, label);
	}
}
