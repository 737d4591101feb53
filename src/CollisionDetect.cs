/*
 * Keeps the name, tag and transform of the last object registered in static fields, and exposes
 * them through the static getters. An object is registered either as this object, when a collider
 * enters its trigger, or as a transform passed to GetTranformData.
 */
using UnityEngine;

public class CollisionDetect : MonoBehaviour
{
	private const float MIN_X_POS = -0.53f;
	private const float MAX_X_POS = 0.53f;
	private static string m_sBuyitem;
	private static string m_sBuyTag;
	private static Transform m_transformObj;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	void OnTriggerEnter (Collider coll)
	{
		// The object stored is this one, not the entering collider. All instances share these
		// fields, so the latest write wins.
		m_sBuyitem = transform.gameObject.name;
		m_sBuyTag = transform.gameObject.tag;
		m_transformObj = transform; 
		print (m_transformObj);
	}

	public void GetTranformData (Transform obj)
	{
		m_sBuyitem = obj.transform.gameObject.name;
		m_sBuyTag = obj.transform.gameObject.tag;
		m_transformObj = obj;
	}

	public static string GetBuyItem ()
	{
		return m_sBuyitem;
	}

	public static string GetBuyItemTag ()
	{
		return m_sBuyTag;
	}

	public static Transform GetBuyTransformItem ()
	{
		return m_transformObj;
	}
}
