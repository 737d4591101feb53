using UnityEngine;

public class HitEffect : MonoBehaviour 
{
    // Use this for initialization
    void Start() 
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Destroys the parent object, so this component must sit on a child of the whole effect.
    /// </summary>
    public void DestroyHitAnimation()
    {
        Destroy(transform.parent.gameObject);
    }
}
