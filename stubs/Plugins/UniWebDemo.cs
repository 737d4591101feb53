// Stand-in for the UniWebView plug-in's demo script (not the plug-in): it prints the alert it would show.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The plug-in's demo script: it prints the alert it would show in its page.</summary>
public class UniWebDemo : MonoBehaviour
{
	internal readonly List<string> m_alerts = new List<string>();

	public void ShowAlertInWebview(float time, bool first)
	{
		m_alerts.Add(time.ToString("0.0") + " " + first);
		Debug.Log("web view alert: " + time + "s, first " + first);
	}
}
