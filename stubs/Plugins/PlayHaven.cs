// Stand-in for the PlayHaven advertising plug-in (not PlayHaven): an ad service that shows no advertisement.
using UnityEngine;

namespace PlayHaven
{
	public class PlayHavenContentRequester : MonoBehaviour
	{
		public string placement;

		public void Request()
		{
			Debug.Log("ad request for " + placement + ": no advertisement shown");
		}
	}
}
