using UnityEngine;

/// <summary>
/// Moves an object in a straight line to a target at a fixed speed (world units a second).
/// </summary>
public class MoveTo
{
	#region Public Variables
	public GameObject m_ptrObject;
	public Vector3 m_v3Target;
	public float m_fSpeed;
	public EasingType m_eEasing;
	#endregion

	#region Public Functions
	public MoveTo(GameObject obj, Vector3 target, float speed, EasingType easing)
	{
		m_ptrObject = obj;
		m_v3Target = target;
		m_fSpeed = speed;
		m_eEasing = easing;
	}

	/// <summary>
	/// Advances the move by one frame; true once the object stands on the target. Step easing
	/// jumps there at once, every other easing moves at the even speed.
	/// </summary>
	public bool Update(float deltaTime)
	{
		Vector3 position = m_ptrObject.transform.position;
		position = m_eEasing == EasingType.Step ? m_v3Target : Vector3.MoveTowards(position, m_v3Target, m_fSpeed * deltaTime);
		m_ptrObject.transform.position = position;
		return Vector3.Distance(position, m_v3Target) == 0.0f;
	}
	#endregion
}
