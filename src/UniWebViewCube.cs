/*
 * Sends a UniWebDemo the seconds from Start to each collision with an object named Target,
 * flagging the first.
 */
using UnityEngine;

public class UniWebViewCube : MonoBehaviour
{
    public UniWebDemo webViewDemo;

    private float startTime;

    private bool firstHit = true;

    #region Unity Lifecycle
    void Start()
    {
        startTime = Time.time;
    }
    #endregion

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.name == "Target")
        {
            // E.g. Start at 2.0 and a hit at 5.5 passes 3.5 and true once, then false for later
            // hits.
            webViewDemo.ShowAlertInWebview(Time.time - startTime, firstHit);
            firstHit = false;
        }
    }

}
