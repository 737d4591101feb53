/*
 * Each frame sets the UIRoot manual height: targetHeight in landscape, else scaled by
 * height/width, e.g. 720 × 1280/720 = 1280.
 */
using UnityEngine;

[RequireComponent (typeof(UIRoot))]
public class UIRootAdjustment:MonoBehaviour
{
	private UIRoot mRoot;
	public int targetHeight = 720;

	void Awake ()
	{
		mRoot = GetComponent<UIRoot> ();
	}
	

	
	void Update ()
	{
		if (Screen.width > Screen.height)
			mRoot.manualHeight = targetHeight;
		else
			mRoot.manualHeight = Mathf.RoundToInt (targetHeight * ((float)Screen.height / Screen.width));
	}
}
