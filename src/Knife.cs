/*
 * Moves the object down at 500 world units per second and destroys it once it drops below 10% of
 * the screen height under the bottom edge, for example pixel y = -80 on an 800-pixel-tall screen.
 */
using UnityEngine;

public class Knife : MonoBehaviour
{
	public Knife()
	{
		
	}
	
	
	void Start()
	{
		
	}
	
	void Update()
	{
        Vector2 screenPoint = Helper.GetWorldPosForScreenPoint(new Vector2(0, Screen.height - (Screen.height * 1.1f))); 
        transform.Translate(new Vector3(0, -1) * Time.deltaTime * 500f); 
        if (transform.position.y <= screenPoint.y)
        {
            Destroy(gameObject); 
        }        
    }    

}
