/*
 * Finds the children whose names contain "mountains" and "clouds". Every frame it overwrites their
 * material texture scales with fixed per-character values chosen in Start.
 */
using UnityEngine;

public class ScrollCorrection : MonoBehaviour
{
	GameObject mountain;
	GameObject clouds;
	Material mountainMat;
	Material cloudMat;
	Vector2 finnCloudScale;
	Vector2 fionnaMountainScale;
	Vector2 finnMountainScale;

	void Start()
	{
		// Enumerating a Transform visits direct children only; matching is case-insensitive
		// through ToLower.
		foreach (Transform tran in transform)
		{
			if(tran.name.ToLower().Contains("mountains"))
			{
				mountain = tran.gameObject;
				mountainMat = mountain.renderer.material;
				if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
				{
					fionnaMountainScale = new Vector2(1.239f,1.03f); 
				}
				else if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn)
				{
					finnMountainScale = new Vector2(1.5568f,0.993f); 
				}

			}
			if(tran.name.ToLower().Contains("clouds"))
			{
				clouds = tran.gameObject;
				cloudMat = clouds.renderer.material;
				finnCloudScale = new Vector2(1.5568f,0.99f); 
			}
		}
	}


	// Update is called once per frame
	void Update () 
	{

		// Fionna sets only the mountain scale. finnMountainScale is filled only if Finn was
		// selected when Start ran, otherwise it is still (0,0).
		if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Fionna)
		{
			mountainMat.mainTextureScale = fionnaMountainScale;
		}
		else if(Main.m_eCurrentSelectedPlayerType == EPlayerType.Finn)
		{
			cloudMat.mainTextureScale = finnCloudScale; 
			mountainMat.mainTextureScale = finnMountainScale; 
		}
	}

}
