// Stand-in for the NGUI user-interface plug-in (not NGUI): the widgets the scripts read and set. Nothing
// is drawn; a button press reaches its handler as a message from the driver (UnityEngine.Engine.Click),
// and a draggable panel follows a finger that drags its items.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	float m_alpha = 1f;

	public float alpha { get { return m_alpha; } set { m_alpha = value; } }
	public int width { get; set; }
}

public class UILabel : UIWidget
{
	public string text { get; set; }
}

public class UISprite : UIWidget
{
	float m_fillAmount = 1f;

	public float fillAmount { get { return m_fillAmount; } set { m_fillAmount = value; } }
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange { get; set; }
}

public class UIButton : MonoBehaviour
{
}

public class UIAnchor : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

/// <summary>
/// A finger that goes down on one of the panel's items drags its content sideways, a world unit a
/// screen pixel; as the finger lifts, the content's centring child brings the nearest item to the middle.
/// </summary>
public class UIDraggablePanel : MonoBehaviour
{
	bool m_dragging;
	float m_lastX;

	/// <summary>Puts the dragged content back at its start.</summary>
	public void ResetPosition()
	{
		foreach (Transform child in transform)
		{
			child.localPosition = Vector3.zero;
		}
	}

	void Update()
	{
		if (Input.touchCount == 0)
		{
			return;
		}
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			RaycastHit hit;
			m_dragging = Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit) && Holds(hit.transform);
			m_lastX = touch.position.x;
			return;
		}
		if (!m_dragging)
		{
			return;
		}
		foreach (Transform child in transform)
		{
			child.localPosition = child.localPosition + new Vector3(touch.position.x - m_lastX, 0, 0);
		}
		m_lastX = touch.position.x;
		if (touch.phase == TouchPhase.Ended)
		{
			m_dragging = false;
			foreach (UICenterOnChild centring in GetComponentsInChildren<UICenterOnChild>())
			{
				centring.Recenter(transform);
			}
		}
	}

	bool Holds(Transform item)
	{
		for (Transform step = item; step != null; step = step.parentRaw)
		{
			if (step == transform)
			{
				return true;
			}
		}
		return false;
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject { get; set; }

	/// <summary>Moves the row so that its child nearest the panel's middle stands there, and keeps that child as the centred one.</summary>
	internal void Recenter(Transform panel)
	{
		Transform nearest = null;
		foreach (Transform child in transform)
		{
			if (nearest == null || Mathf.Abs(child.position.x - panel.position.x) < Mathf.Abs(nearest.position.x - panel.position.x))
			{
				nearest = child;
			}
		}
		if (nearest != null)
		{
			transform.position = transform.position + new Vector3(panel.position.x - nearest.position.x, 0, 0);
			centeredObject = nearest.gameObject;
		}
	}
}
