/*
 * Flies a coin sprite in a straight line from startPos to the world point under the top-center of
 * the screen at a fixed speed, then destroys the coin on arrival.
 */
using UnityEngine;

public class CoinMove : MonoBehaviour
{

	private OTSprite coinOTObj;
	public Vector3 startPos;
	private Vector2 targetPos;
	private float startTime;
	private float journeyLenght;
	private bool animCompleted;


	// Use this for initialization
	void Start ()
	{
		// startPos must be set before Start runs, because the sprite is placed there and the
		// journey length is measured from it.
		coinOTObj = transform.GetComponent <OTSprite> ();
		coinOTObj.position = startPos;
		targetPos = Camera.main.ScreenToWorldPoint (new Vector2 (Screen.width * 0.5f  , Screen.height));
		startTime = Time.time;
		journeyLenght = Vector2.Distance (coinOTObj.position, targetPos);
	}
	// Update is called once per frame
	void Update ()
	{
		if (animCompleted)
			return;
		if (coinOTObj.position != targetPos) {
			// The speed is 1000 world units per second. With a 500-unit journey, after 0.25 s
			// fracJourney is 0.5 and the coin is halfway.
			float distCovered = (Time.time - startTime) * 1000f;
			float  fracJourney = distCovered / journeyLenght;

			// Lerp clamps fractions above 1, so the coin lands exactly on targetPos and a later
			// frame takes the destroy branch.
			coinOTObj.position = Vector2.Lerp (startPos, targetPos, fracJourney);

		} else {
			animCompleted = true;
			Destroy (gameObject);
		}
	}
}
