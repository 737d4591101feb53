using UnityEngine;



public class webUIload : MonoBehaviour 
{

	private UniWebView webview;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Only the first call creates and loads a view; while a view is held, later calls ignore the
	/// given URL until the page sends "close", the view closes or its page fails to load.
	/// </summary>
	public void OpenURLtermsinWebview(string url)
	{
		if(webview == null)
		{
			GameObject webviewHolder = GameObject.FindGameObjectWithTag("Webview");
			if(webviewHolder != null)
			{
				webview = webviewHolder.GetComponent<UniWebView>();
			}
						
			if(webview == null)
			{
				GameObject webviewObject = new GameObject("UniWebView");
				webviewObject.AddComponent<UniWebView>();
				webview = webviewObject.GetComponent<UniWebView>();
			}

			// Zero insets make the page fill the whole screen.
			webview.insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
			webview.OnReceivedMessage += OnReceivedMessage;
			webview.OnLoadComplete += OnLoadComplete;
			webview.OnWebViewShouldClose += OnWebViewShouldClose;
			webview.url = url;
			webview.bouncesEnable = true;
			webview.Load();
        }
		
	}

	void OnReceivedMessage(UniWebView _webView, UniWebViewMessage message)
	{
		// The page sends a "close" message to dismiss itself; clearing the field lets the next
		// call build a fresh view.
		if(string.Equals(message.path, "close"))
		{
			_webView.Hide();
			Destroy(_webView.gameObject);
			_webView.OnReceivedMessage -= OnReceivedMessage;
			_webView.OnLoadComplete -= OnLoadComplete;
			_webView.OnWebViewShouldClose -= OnWebViewShouldClose;

			webview = null;
		}
	}
	
	bool OnWebViewShouldClose(UniWebView _webView)
	{
		// Only the view this loader opened is allowed to close; any other view stays open.
		if (_webView == webview) 
		{
			webview = null;
			return true;
		}
		return false;
	}
	
	void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
	{
		// A failed load never shows the view; it is dropped, so the next call can open a page again.
		if (success)
		{
			webView.Show();
		}
		else
		{
			Destroy(webView.gameObject);
			webview = null;
		}
	}

}
