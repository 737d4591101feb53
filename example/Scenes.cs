using UnityEngine;

/// <summary>
/// The scene table the engine would read from the scene files, which are not written: each root is a
/// blank placeholder with the name, tag and scripts the game looks for.
/// </summary>
public static class Scenes
{
	public const int MENU = 0;
	public const int GAME = 1;

	public static void Register()
	{
		Engine.Scenes[MENU] = new[]
		{
			new Engine.SceneRoot("Init", null, typeof(MainInit)),
			new Engine.SceneRoot("UI", null, typeof(UIControllerMenu), typeof(PlayHaven.PlayHavenContentRequester)) { Setup = LayOutMenu },
			new Engine.SceneRoot("Main Camera", "MainCamera", typeof(Camera)) { Setup = PlaceCamera },
		};
		Engine.Scenes[GAME] = new[]
		{
			new Engine.SceneRoot("GameHud", "GameHud") { Setup = LayOutHud },
			new Engine.SceneRoot("Main Camera", "MainCamera", typeof(Camera), typeof(FFConstants)) { Setup = PlaceGameCamera },
			new Engine.SceneRoot("RootObject", null),
			new Engine.SceneRoot("Powerup_Frozen_Top", null, typeof(SpriteRenderer)),
			new Engine.SceneRoot("Powerup_Frozen_Bottom", null, typeof(SpriteRenderer)),
			new Engine.SceneRoot("Powerup_Freeze_Fade", null, typeof(SpriteRenderer)),
			new Engine.SceneRoot("InGameUI", null, typeof(InGameUIControllerMenu)) { Setup = LayOutGameMenu },
		};
		Engine.Prefabs["Prefabs/Common/MainDriver"] = new[] { typeof(Main) };
	}

	/// <summary>
	/// The menu opens on the main panel; the other panels wait hidden. The hero buttons sit at the
	/// bottom right, 100 pixels square, and the hero backgrounds are 1024 wide.
	/// </summary>
	static void LayOutMenu(GameObject ui)
	{
		UIControllerMenu menu = ui.GetComponent<UIControllerMenu>();
		foreach (UIPanel panel in new[] { menu.m_UIpanelCredits, menu.m_UIpanelInstructions, menu.m_UIpanelMenu, menu.m_UIpanelSettings,
			menu.m_UIpanelShopping, menu.m_UIpanelShoppingforFinn, menu.m_UIpanelStory, menu.m_UIpanelResetPopup,
			menu.m_UIpanelResetYesPopup, menu.m_UIpanelNoConnection })
		{
			panel.gameObject.SetActive(false);
		}
		menu.m_mainMenuFionnaBG.width = 1024;
		menu.m_mainMenuFinnBG.width = 1024;
		PlaceButton(menu.m_btnFinn, "btnFinn");
		PlaceButton(menu.m_btnFionna, "btnFionna");
	}

	static void PlaceButton(UIButton button, string tag)
	{
		button.tag = tag;
		button.transform.position = new Vector3(540, -260, 0);
		button.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
	}

	/// <summary>The HUD's pause and game-over panels wait hidden.</summary>
	static void LayOutHud(GameObject hud)
	{
		hud.transform.Find("Camera/Anchor/PausePanel").gameObject.SetActive(false);
		hud.transform.Find("Camera/Anchor/GameOverPanel").gameObject.SetActive(false);
	}

	/// <summary>The pause and game-over panels wait hidden.</summary>
	static void LayOutGameMenu(GameObject root)
	{
		InGameUIControllerMenu menu = root.GetComponent<InGameUIControllerMenu>();
		menu.m_UIpanelPause.gameObject.SetActive(false);
		menu.m_UIgameOverpanel.gameObject.SetActive(false);
	}

	/// <summary>The camera looks along +z from z = -10, one world unit a pixel, centred on the origin.</summary>
	static void PlaceCamera(GameObject camera)
	{
		camera.transform.position = new Vector3(0, 0, -10);
	}

	/// <summary>
	/// The markers of the game camera: the ride comes in at the left third of the screen and leaves off
	/// its left edge; the lord powerup waits above the hero.
	/// </summary>
	static void PlaceGameCamera(GameObject camera)
	{
		PlaceCamera(camera);
		FFConstants markers = camera.GetComponent<FFConstants>();
		markers.Player_Ride_Start.position = new Vector3(-350, -110, 0);
		markers.Player_Ride_End.position = new Vector3(-2380, -110, 0);
		markers.LordMonoChromicorn_Start.position = new Vector3(-900, 100, 0);
		markers.LordMonoChromicorn_Idle.position = new Vector3(-350, 100, 0);
		markers.LordMonoChromicorn_End.position = new Vector3(900, 100, 0);
	}
}
