// Stand-in for the CameraFade full-screen fade effect (not the effect): a renderer effect that draws nothing.
using UnityEngine;

public static class CameraFade
{
	public static void StartAlphaFade(Color newScreenOverlayColor, bool isFadeIn, float fadeDuration)
	{
	}
}
