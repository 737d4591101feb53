/*
 * Pushes the object a fixed 3 units along its local x axis every frame, without frame-time
 * scaling, and destroys it once its x passes the world point 6 pixels beyond the right screen
 * edge.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{
    public FireBall()
    {
        
    }


    void Start()
    {
        
    }

    void Update()
    {
        transform.Translate((new Vector3(1, 0, 0)) * 3.0f);


        Vector2 screenPoint = Helper.GetWorldPosForScreenPoint(new Vector2(Screen.width + 6.0f, 0)); 

        if (transform.position.x >= screenPoint.x)
        {
            Destroy(gameObject); 
        }        
    }    
}
