using UnityEngine;

public class HealthBarFlash : MonoBehaviour 
{
	UISprite	m_ptrHealthBarFlasher;	
	float		m_fFlashTimer;
	// Use this for initialization
	void Start () 
	{
		m_ptrHealthBarFlasher = GetComponent<UISprite> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The timer keeps running through the whole cycle; the sprite is hidden for the first
		// 0.045 s of each cycle of about 0.18 s and shown for the rest.
		m_fFlashTimer += Time.deltaTime;

		// Re-enabled every frame, so only the branch below can hide it, and only for that one
		// frame.
		m_ptrHealthBarFlasher.enabled = true;
		
		if(m_ptrHealthBarFlasher.enabled && m_fFlashTimer < 0.045f)
		{			
			m_ptrHealthBarFlasher.enabled = false;
		}
		else if(m_fFlashTimer > 0.18f)
		{
			m_fFlashTimer = 0;
		}
	}
}
