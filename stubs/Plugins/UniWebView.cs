// Stand-in for the UniWebView in-app browser plug-in (not UniWebView): no page is drawn. It compiles with
// the game, beside the plug-in's own UniWebViewMessage and UniWebViewEdgeInsets in src/. Load prints the
// address and reports the load on the next frame, as failed while the device is offline; the page's
// messages come from the native side as the script message ReceivedMessage (the driver sends one such
// as "uniwebview://close").
using UnityEngine;

public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

public class UniWebView : MonoBehaviour
{
	bool m_loading;
	internal bool m_visible;

	public string url;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;

	public bool bouncesEnable { get; set; }

	public void Load()
	{
		Debug.Log("web view loads " + url);
		m_loading = true;
	}

	public void Show() { m_visible = true; }
	public void Hide() { m_visible = false; }

	void Update()
	{
		if (m_loading)
		{
			m_loading = false;
			if (OnLoadComplete != null)
			{
				OnLoadComplete(this, Engine.Online, Engine.Online ? null : "not connected");
			}
		}
	}

	void ReceivedMessage(string rawMessage)
	{
		if (OnReceivedMessage != null)
		{
			OnReceivedMessage(this, new UniWebViewMessage(rawMessage));
		}
	}

	/// <summary>The device's back key asks whether the view may close.</summary>
	void WebViewDone(string unused)
	{
		if (OnWebViewShouldClose != null && OnWebViewShouldClose(this))
		{
			Hide();
			Destroy(this);
		}
	}
}
