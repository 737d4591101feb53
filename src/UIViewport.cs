/*
 * Each frame, fits this camera's normalized viewport to the screen area between two world
 * transforms, and scales its orthographic size by that area's height.
 */
using UnityEngine;

/// <summary>
/// Sets the camera's, viewport based on the transform's position relative to another camera.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour {
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	
	Camera mCam;
	
	void Start ()
	{
		mCam = camera;
		
		// With no source camera assigned, the main camera is used to project the corners.
		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}
	
	void LateUpdate () {
		if (topLeft != null && bottomRight != null) {
			var topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			var bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// On a 1000x800 screen, with topLeft at (100,600) and bottomRight at (500,200), the
			// rect is x 0.1, y 0.25, width 0.4, height 0.5.
			var rect = new Rect(topLeftPos.x / Screen.width, bottomRightPos.y / Screen.height, (bottomRightPos.x - topLeftPos.x) / Screen.width, (topLeftPos.y - bottomRightPos.y) / Screen.height);
			// With fullSize 1 and height 0.5, the orthographic size becomes 0.5.
			var cropedFullSize = fullSize * rect.height;
			
			if (rect != mCam.rect)
				mCam.rect = rect;
			
			if (mCam.orthographicSize != cropedFullSize)
				mCam.orthographicSize = cropedFullSize;
		}
	}
}
