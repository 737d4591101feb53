using UnityEngine;

/// <summary>
/// Trail sprite that drifts left, grows, turns and reddens while fading, then destroys its parent
/// at zero alpha.
/// </summary>
public class DemonSwordPowerupEffect : MonoBehaviour {

	Vector3 m_v3DeltaPos;
	Vector3 m_v3WorldPoint;
	Vector3 m_v3LocalPoint;
	float dx;
	GameObject otobj;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 vScale = transform.localScale;
		dx = -75.0f * Time.deltaTime;
		// The round trip through the parent's space moves the sprite dx to the left in world units,
		// whatever its own scale and turn.
		m_v3WorldPoint = transform.parent.TransformPoint(transform.localPosition);
		m_v3WorldPoint.x += dx;
		m_v3LocalPoint = transform.parent.InverseTransformPoint(m_v3WorldPoint);
		transform.localPosition = m_v3LocalPoint;
		
		Quaternion qOrientation = transform.localRotation; 
		
		vScale.x += 10.0f * Time.deltaTime;
		vScale.y += 10.0f * Time.deltaTime;
		// Editing the quaternion's z directly skews the rotation; it is not an angle in degrees.
		qOrientation.z -= 0.1f * Time.deltaTime;

		transform.localScale = vScale;
		transform.localRotation = qOrientation;
		
		Color c = gameObject.GetComponent<SpriteRenderer>().color;
		c.a -= Time.deltaTime * 0.5f;
		c.r += 10.0f * Time.deltaTime;
		
		gameObject.GetComponent<SpriteRenderer>().color = c;
		
		if(c.a <= 0)
		{
			// Destroys the parent, so this object must always be parented.
			Destroy(transform.parent.gameObject);	
		}
		
	}
}
