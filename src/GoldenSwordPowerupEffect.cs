/*
 * Each frame this moves the sprite, pins its world z at -5 while shifting it 0.7 units right,
 * grows its x and y scale by 10 per second and fades its alpha. Once alpha reaches zero, the
 * parent object is destroyed. How fast it fades depends on the object's name and on
 * Global.IsInverted.
 */
using UnityEngine;

public class GoldenSwordPowerupEffect : MonoBehaviour {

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
		m_v3WorldPoint = transform.TransformPoint(transform.localPosition);
		m_v3WorldPoint.x += dx;
		m_v3LocalPoint = transform.InverseTransformPoint(m_v3WorldPoint);
		transform.localPosition = m_v3LocalPoint;
		Vector3 newPos = transform.position;
		newPos.z = -5;
		newPos.x = newPos.x + 0.7f;
		transform.position = newPos;
		vScale.x += 10.0f * Time.deltaTime;
		vScale.y += 10.0f * Time.deltaTime;
		
		transform.localScale = vScale;

		Color c = gameObject.GetComponent<SpriteRenderer>().color;

		// Inverted mode swaps which effect fades fastest. SwordEffect3 lasts about 0.42 s from
		// full alpha at 2.4 per second, or 0.83 s at 1.2 when inverted. Any other name keeps its
		// alpha and is not destroyed here.
		if(Global.IsInverted == false)
		{
			if(name == "SwordEffect3")
			{
				c.a -= Time.deltaTime * 2.4f;
			}
			else if(name == "SwordEffect2")
			{
				c.a -= Time.deltaTime * 2.0f;
			}
			else if(name == "SwordEffect1")
			{
				c.a -= Time.deltaTime * 1.6f;
			}
		}
		else
		{
			if(name == "SwordEffect1")
			{
				c.a -= Time.deltaTime * 2.4f;
			}
			else if(name == "SwordEffect2")
			{
				c.a -= Time.deltaTime * 2.0f;
			}
			else if(name == "SwordEffect3")
			{
				c.a -= Time.deltaTime * 1.2f;
			}
		}


		gameObject.GetComponent<SpriteRenderer>().color = c;

		if(c.a <= 0)
		{
			Destroy(transform.parent.gameObject);	
		}
		

	}
}
