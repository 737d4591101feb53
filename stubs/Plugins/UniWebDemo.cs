// Stand-in for the UniWebView plug-in's demo script (not the plug-in): it prints the alert it would show.
using UnityEngine;

/// <summary>The plug-in's demo script: it prints the alert it would show in its page.</summary>
public class UniWebDemo : MonoBehaviour
{
	public void ShowAlertInWebview(float time, bool first)
	{
		Debug.Log("web view alert: " + time + "s, first " + first);
	}
}
