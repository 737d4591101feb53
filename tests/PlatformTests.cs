/*
 * These tests check the scripts that call the device's Java side, open web views, fit the UI to
 * the screen and draw frame time and loading progress. Each test returns early when
 * Launch.Elsewhere(this) is true, starts the game with Launch.Game, builds or finds objects, and
 * advances time with Engine.Frames. The assertions read state that the engine records: Java calls
 * in AndroidJavaObject.s_calls, GUI labels and textures, the loaded level and screen orientation.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The scripts that reach the device, the web view and the screen.</summary>
public class PlatformTests
{
	[Fact]
	public void Analytics_starts_with_the_menu_and_stops_at_quit_on_the_device_java_side()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();

		Engine.Key(KeyCode.Escape);

		Assert.True(Engine.HasQuit);
		// Each recorded call is cut at its first '(' and then split on '.', so
		// "x.y.startActivity(...)" becomes "startActivity". Assert.Equal compares the sequences in
		// order, so the calls must come in exactly this order.
		Assert.Equal(new[] { "configureAppMeasurement", "startActivity", "comeScoreEnterForeGround", "stopActivity", "comeScoreExitForeGround" },
			AndroidJavaObject.s_calls.Select(c => c.Substring(0, c.IndexOf('(')).Split('.').Last()));
		// The first recorded call must end in a non-empty argument list.
		Assert.Matches(@"\(.+\)$", AndroidJavaObject.s_calls[0]);
	}

	[Fact]
	public void The_demo_cube_reports_its_first_and_later_hits_on_the_target()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();
		GameObject cube = new GameObject("Cube");
		cube.AddComponent<BoxCollider>();
		UniWebDemo demo = new GameObject("Demo").AddComponent<UniWebDemo>();
		cube.AddComponent<UniWebViewCube>().webViewDemo = demo;
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(10, 0, 0);
		target.AddComponent<BoxCollider>();
		// The target first waits away from the cube for 60 frames. It is then moved on, off and on
		// again, one frame each.
		Engine.Frames(60);

		target.transform.position = Vector3.zero;
		Engine.Frames(1);
		target.transform.position = new Vector3(10, 0, 0);
		Engine.Frames(1);
		target.transform.position = Vector3.zero;
		Engine.Frames(1);

		// Only the two arrivals give alerts, the first marked True and the later one False. The
		// frame spent away adds none.
		Assert.Equal(new[] { "1.0 True", "1.0 False" }, demo.m_alerts);
	}

	[Fact]
	public void A_page_loader_opens_its_web_view_once_until_the_page_closes_it()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();
		webUIload loader = new GameObject("Loader").AddComponent<webUIload>();

		loader.OpenURLtermsinWebview(Const.m_stermsofUse);
		// A second request in the same frame is ignored, so the view keeps the terms-of-use
		// address.
		loader.OpenURLtermsinWebview(Const.m_sprivacyurl);
		Engine.Frames(1);
		UniWebView view = Object.FindObjectOfType<UniWebView>();
		Assert.Equal(Const.m_stermsofUse, view.url);
		Assert.True(view.m_visible);

		// The close message both hides the view and removes the object named "UniWebView".
		Engine.Broadcast("ReceivedMessage", "uniwebview://close");
		Engine.Frames(1);
		Assert.False(view.m_visible);
		Assert.Null(GameObject.Find("UniWebView"));

		Engine.Online = false;
		// While offline, the request opens no view even after two frames. Once back online, the
		// same request opens one.
		loader.OpenURLtermsinWebview(Const.m_sprivacyurl);
		Engine.Frames(2);
		Assert.Null(Object.FindObjectOfType<UniWebView>());
		Engine.Online = true;
		loader.OpenURLtermsinWebview(Const.m_sprivacyurl);
		Engine.Frames(1);
		Assert.True(Object.FindObjectOfType<UniWebView>().m_visible);
	}

	[Fact]
	public void The_screen_fit_scripts_fit_the_ui_to_a_1280_by_720_screen()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();
		UIRootAdjustment adjustment = GameObject.Find("UI").GetComponent<UIRootAdjustment>();
		// manualHeight must show the new targetHeight after one frame.
		adjustment.targetHeight = 800;

		GameObject viewport = new GameObject("Viewport");
		UIViewport fit = viewport.AddComponent<UIViewport>();
		viewport.AddComponent<Camera>();
		fit.topLeft = new GameObject("topLeft").transform;
		fit.topLeft.position = new Vector3(-640, 360, 0);
		fit.bottomRight = new GameObject("bottomRight").transform;
		// The corners span 640 of 1280 pixels across and 360 of 720 down from the top. That gives
		// the expected rect of half width and half height starting at y 0.5.
		fit.bottomRight.position = new Vector3(0, 0, 0);
		Engine.Frames(1);

		Assert.Equal(800, adjustment.GetComponent<UIRoot>().manualHeight);
		Assert.Equal(new Vector3(-130, -25, 0).ToString(), Object.FindObjectOfType<MainMenuStreachCorrection>().transform.localPosition.ToString());
		Camera fitted = viewport.GetComponent<Camera>();
		Assert.True(fitted.rect == new Rect(0, 0.5f, 0.5f, 0.5f));
		Assert.Equal(0.5f, fitted.orthographicSize);
		// The device orientation must be copied to Screen.orientation within one frame.
		Input.deviceOrientation = DeviceOrientation.LandscapeRight;
		Engine.Frames(1);
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);

		Assert.True(Engine.Click("OnClickPlay"));
		Assert.True(Engine.Click("OnClickStoryPlay"));
		Engine.Frames(3);
		Transform background = GameObject.Find("BG(Clone)").transform;
		Assert.Equal(new Vector2(1.239f, 1.03f), background.Find("mountains").GetComponent<Renderer>().material.mainTextureScale);
	}

	[Fact]
	public void The_frame_time_readout_and_the_loading_bar()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();
		new GameObject("FPS").AddComponent<FPS>();
		AsynchrounousLoader loader = new GameObject("Loader").AddComponent<AsynchrounousLoader>();
		Object.DontDestroyOnLoad(loader);
		// After 120 frames the readout is expected to show 1000 / 60 ≈ 16.7 ms.
		Engine.Frames(120);
		Assert.Equal("16.7 ms (60 fps)", GUI.s_labels[0]);

		loader.LoadLevel(1);
		Engine.Frames(3);
		Assert.Equal(3, GUI.s_textures.Count);
		Assert.DoesNotContain(GUI.s_textures, drawn => drawn.Value == null);
		float filled = GUI.s_textures[2].Key.width;
		// The third texture is the partly filled bar, so its width is neither empty nor the full
		// 599 or more.
		Assert.InRange(filled, 1f, 599f);
		Engine.Frames(12);
		Assert.Equal(1, Application.loadedLevel);
		// Once level 1 is loaded, the loader draws nothing.
		Assert.Empty(GUI.s_textures);
	}
}
