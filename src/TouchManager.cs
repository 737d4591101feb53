using UnityEngine;

/// <summary>
/// Takes the engine's touches once a frame, so every reader in that frame sees the same fingers.
/// </summary>
public static class TouchManager
{
	#region Private Variables
	private static TouchPhaseEnum[] m_pszPhases = new TouchPhaseEnum[0];
	private static Vector2[] m_pszPositions = new Vector2[0];
	#endregion

	#region Public Functions
	public static int touchCount
	{
		get { return m_pszPhases.Length; }
	}

	public static void ProcessTouches()
	{
		int count = Input.touchCount;
		m_pszPhases = new TouchPhaseEnum[count];
		m_pszPositions = new Vector2[count];

		for (int i = 0; i < count; i++)
		{
			Touch touch = Input.GetTouch(i);
			// TouchPhaseEnum keeps the engine's phase order, so the value casts across.
			m_pszPhases[i] = (TouchPhaseEnum)(int)touch.phase;
			m_pszPositions[i] = touch.position;
		}
	}

	/// <summary>
	/// A finger that is not down reads as CANCELED, which starts nothing.
	/// </summary>
	public static void GetTouchPhase(int index, out TouchPhaseEnum phase)
	{
		phase = index < m_pszPhases.Length ? m_pszPhases[index] : TouchPhaseEnum.CANCELED;
	}

	public static void GetTouchPos(int index, out Vector2 position)
	{
		position = index < m_pszPositions.Length ? m_pszPositions[index] : new Vector2(0, 0);
	}
	#endregion
}
