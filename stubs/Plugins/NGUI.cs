// Stand-in for the NGUI user-interface plug-in (not NGUI): the widgets the scripts read and set. Nothing
// is drawn; a button press reaches its handler as a message from the driver (UnityEngine.Engine.Click).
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

public class UIDraggablePanel : MonoBehaviour
{
	/// <summary>Puts the dragged content back at its start.</summary>
	public void ResetPosition()
	{
		foreach (Transform child in transform)
		{
			child.localPosition = Vector3.zero;
		}
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject { get; set; }
}
