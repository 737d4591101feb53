using UnityEngine;

/// <summary>
/// The scene and prefab table the engine would read from the scene and prefab files, which are not
/// written: each root is a blank placeholder with the name, tag and scripts the game looks for, and each
/// prefab holds the scripts, sprites, layers, tags and clips that the game's code expects of it.
/// </summary>
public static class Scenes
{
	public const int MENU = 0;
	public const int GAME = 1;

	public static void Register()
	{
		Engine.Scenes[MENU] = new[]
		{
			new Engine.SceneRoot("Init", null, typeof(MainInit), typeof(AnalyticsInit)),
			new Engine.SceneRoot("UI", null, typeof(UIControllerMenu), typeof(PlayHaven.PlayHavenContentRequester), typeof(UIRoot), typeof(UIRootAdjustment)) { Setup = LayOutMenu },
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
		RegisterLevelPrefabs();
	}

	#region Menu scene
	/// <summary>
	/// The menu opens on the main panel; the other panels wait hidden. The hero buttons sit at the
	/// bottom right, 100 pixels square, and the hero backgrounds are 1024 wide. The settings panel holds
	/// the sound buttons, the main panel its stretch-corrected art, and each hero's shop its three tabs.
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
		SoundButtons(menu.m_UIpanelSettings.gameObject, menu.m_btnSoundOff.gameObject, menu.m_btnSoundOn.gameObject);
		menu.m_UIpanelMainMenu.transform.Find("Anchor - Center/Panel").gameObject.AddComponent<MainMenuStreachCorrection>();
		StockShop(menu.m_UIpanelShopping, "Fionna", menu.m_UIShoppingforSwords, menu.m_UIShoppingforPotions, menu.m_UIShoppingforSpecialPowersFionna);
		StockShop(menu.m_UIpanelShoppingforFinn, "Finn", menu.m_UIShoppingforSwordsFinn, menu.m_UIShoppingforPotionsFinn, menu.m_UIShoppingforSpecialPowersFinn);
	}

	static void PlaceButton(UIButton button, string tag)
	{
		button.tag = tag;
		button.transform.position = new Vector3(540, -260, 0);
		button.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
	}

	/// <summary>The panel holds the two sound buttons and shows the one that the setting calls for.</summary>
	static void SoundButtons(GameObject panel, GameObject off, GameObject on)
	{
		SoundButtonActivate activate = panel.AddComponent<SoundButtonActivate>();
		activate.offButton = off;
		activate.onButton = on;
		off.transform.parent = panel.transform;
		on.transform.parent = panel.transform;
	}

	/// <summary>
	/// A hero's shop: its name says whose it is (SetCurrentPriceValues reads it), and its anchor holds
	/// the swords, potions and specials tabs. Fionna's first prices are the factors times 100, Finn's
	/// times 200, as Helper.ResetGame writes them; each level adds the same again.
	/// </summary>
	static void StockShop(UIPanel shop, string hero, GameObject swords, GameObject potions, GameObject specials)
	{
		shop.name = "Shop" + hero;
		int step = hero == "Finn" ? 200 : 100;
		StockTab(shop, swords, "UIGridforSwords" + hero, "Swords", step, "GoldenSword", 3, "RootSword", 6, "CrystalSword", 9, "DemonSword", 12);
		StockTab(shop, potions, "UIGridforPotions" + hero, "Potions", step, "Energy", 2, "Flight", 3, "Freeze", 4, "Flight2", 5, "Flight3", 6);
		StockTab(shop, specials, "UIGridforSpecials" + hero, "Specials", step, "KnifeStorm", 10, "Fireballs", 15, "Neptr", 20,
			hero == "Finn" ? "Marc" : "Marsh", 25, hero == "Finn" ? "Lord" : "LordMonocromicorn", 30);
	}

	/// <summary>
	/// A draggable tab whose centring grid holds the items, the first at the centre of the screen (the
	/// world origin) and the next ones 300 pixels apart to its right. Each item is tagged with its tab,
	/// boxed for the raycasts, priced, its price label linked and its beads unlit.
	/// </summary>
	static void StockTab(UIPanel shop, GameObject tab, string grid, string tag, int step, params object[] items)
	{
		tab.transform.parent = shop.transform.Find("Anchor");
		tab.AddComponent<UIDraggablePanel>();
		Transform row = tab.transform.Find(grid);
		row.gameObject.AddComponent<UICenterOnChild>();
		for (int i = 0; i < items.Length; i += 2)
		{
			GameObject item = row.Find("Item" + items[i]).gameObject;
			item.tag = tag;
			item.transform.localPosition = new Vector3(300 * (i / 2), 0, 0);
			item.AddComponent<BoxCollider>().size = new Vector3(200, 200, 1);
			SetCurrentPriceValues prices = item.AddComponent<SetCurrentPriceValues>();
			prices.m_iPriceOne = (int)items[i + 1] * step;
			prices.m_iPriceTwo = prices.m_iPriceOne + step;
			prices.m_iPriceThree = prices.m_iPriceTwo + step;
			CenterAnimation centre = item.AddComponent<CenterAnimation>();
			// The inspector's blank label gives way to the item's own price label.
			Object.Destroy(centre.m_ptrItemPrice.gameObject);
			centre.m_ptrItemPrice = item.transform.Find("UILabelCurrentPrice").GetComponent<UILabel>();
			item.AddComponent<CollisionDetect>();
			foreach (string bead in new[] { "UISpritebeadone", "UISpritebeadtwo", "UISpritebeadthree" })
			{
				item.transform.Find("PanelBeads/" + bead).GetComponent<UISprite>().enabled = false;
			}
		}
	}
	#endregion

	#region Game scene
	/// <summary>The HUD's pause and game-over panels wait hidden.</summary>
	static void LayOutHud(GameObject hud)
	{
		hud.transform.Find("Camera/Anchor/PausePanel").gameObject.SetActive(false);
		hud.transform.Find("Camera/Anchor/GameOverPanel").gameObject.SetActive(false);
	}

	/// <summary>The in-game menu works the HUD's own pause and game-over panels; the pause panel holds the sound buttons.</summary>
	static void LayOutGameMenu(GameObject root)
	{
		InGameUIControllerMenu menu = root.GetComponent<InGameUIControllerMenu>();
		Transform anchor = GameObject.FindWithTag("GameHud").transform.Find("Camera/Anchor");
		Object.Destroy(menu.m_UIpanelPause.gameObject);
		Object.Destroy(menu.m_UIgameOverpanel.gameObject);
		menu.m_UIpanelPause = anchor.Find("PausePanel").GetComponent<UIPanel>();
		menu.m_UIgameOverpanel = anchor.Find("GameOverPanel").GetComponent<UIPanel>();
		SoundButtons(menu.m_UIpanelPause.gameObject, menu.m_ptrSoundOff, menu.m_ptrSoundOn);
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
	#endregion

	#region Level prefabs
	/// <summary>
	/// What the level's prefab files hold beyond the scripts that the code fetches itself: the collidable
	/// sprites and their sizes, their layers where the code does not set them, the cutscenes', hints' and
	/// effects' scripts and clips, and the backgrounds' scroll correction.
	/// </summary>
	static void RegisterLevelPrefabs()
	{
		// Enemies: a 100-pixel box; the code sets their layer and resizes the bats', birds' and burgers'.
		foreach (string enemy in new[] { "BatOne", "BatTwo", "BirdOne", "BurgerOne", "BurgerTwo", "ButterflyOne", "ButterflyTwo", "ButterflyThree",
			"Drone1", "DroneNormal", "DroneSmall", "DroneBig", "FairiesBlue", "FairiesOrange1", "FairiesOrange2", "FairiesOrange3",
			"FairiesRed", "GumOne", "GumRed", "GumYellow" })
		{
			Engine.PrefabContent["Prefabs/Enemy/Enemy" + enemy] = prefab => Collidable(prefab, null, 100, 100);
		}
		// The black fairies come out of a red one and turn their box on after half a second.
		Engine.Prefabs["Prefabs/Enemy/EnemyFairiesBlack"] = new[] { typeof(EnemyBlackFairyInit) };
		Engine.PrefabContent["Prefabs/Enemy/EnemyFairiesBlack"] = prefab => Collidable(prefab, null, 100, 100).collider.enabled = false;

		// The heroes are 150-pixel sprites standing on the ride's start; the code sizes their box in sprite units.
		foreach (string body in new[] { "Prefabs/Player/FionnaBody", "Prefabs/Player/FinnBody" })
		{
			Engine.PrefabContent[body] = prefab =>
			{
				Collidable(prefab, null, 1, 1).transform.localScale = new Vector3(150, 150, 1);
				prefab.transform.position = new Vector3(-350, 0, 0);
			};
		}
		// The ride's box is sized by the code.
		Engine.PrefabContent["Prefabs/PlayerRide/PlayerRide"] = prefab => Collidable(prefab, null, 1, 1);
		Engine.PrefabContent["Prefabs/PowerUps/PowerUp"] = prefab => Collidable(prefab.transform.Find("Bg").gameObject, null, 120, 120);

		// The specials and the swords' effects hurt the enemies they meet on their own layers.
		Engine.Prefabs["Prefabs/PowerUps/Knife"] = new[] { typeof(Knife) };
		Engine.PrefabContent["Prefabs/PowerUps/Knife"] = prefab => Collidable(prefab, "Knife", 40, 100);
		Engine.Prefabs["Prefabs/PowerUps/FireBall"] = new[] { typeof(FireBall) };
		Engine.PrefabContent["Prefabs/PowerUps/FireBall"] = prefab => Collidable(prefab, "FireBall", 80, 80);
		Engine.Prefabs["Prefabs/PowerUps/missile"] = new[] { typeof(Bullet) };
		Engine.PrefabContent["Prefabs/PowerUps/missile"] = prefab => Collidable(prefab, "Missile", 60, 30);
		Engine.PrefabContent["Prefabs/PowerUps/Vampire"] = prefab => Collidable(prefab, "Vampire", 150, 150);
		foreach (string lord in new[] { "Prefabs/PowerUps/LordMonochromicorn", "Prefabs/PowerUps/LordRainiCorn" })
		{
			Engine.PrefabContent[lord] = prefab => Collidable(prefab.transform.Find("LordColliderOT").gameObject, "LordPower", 300, 200);
		}
		Engine.PrefabContent["Prefabs/PowerUps/RootEffectLevelOne"] = prefab => Collidable(prefab, "Root", 1, 1).transform.localScale = new Vector3(300, 300, 1);
		string[] ordinals = { "One", "Two", "Three" };
		for (int level = 0; level < ordinals.Length; level++)
		{
			float size = 300 + 100 * level;
			Engine.PrefabContent["Prefabs/PowerUps/CrystalSwordLevel" + ordinals[level]] = prefab => Collidable(prefab, "Crystal", size, size);
		}
		// The code stretches the sword trails' tagged boxes along the attack, in sprite units.
		Engine.PrefabContent["Prefabs/PowerUps/GoldenSwordLevelOne"] = prefab => SwordTrail(prefab, "GoldenCollider", "Golden", 100);
		Engine.PrefabContent["Prefabs/PowerUps/DemonSwordLevelOne"] = prefab => SwordTrail(prefab, "DemonCollider", "Demon", 1000);

		// Each cutscene plays its camera clip, whose end event brings on the next one.
		foreach (string part in ordinals)
		{
			CutScene("CutScene" + part, typeof(CutSceneAnimForCam), "OnAnimation" + part + "End");
			CutScene("FinnCutScene" + part, typeof(CutSceneAnimForCamFinn), "OnFinnAnimation" + part + "End");
		}
		// A hint's hand plays its tap clip; at its end the hint goes and the next one comes.
		foreach (string hint in new[] { "TapHint", "MultipleHint", "EnemyPassHint" })
		{
			Engine.PrefabContent["Prefabs/Hints/" + hint] = prefab => Clip(prefab.transform.Find("Hand").gameObject, typeof(AnimationCallBacks), 2f, "AnimationCompleted");
		}
		// The effects take themselves away at the end of their clips; the destroy effects wait hidden on their enemy.
		foreach (string effect in new[] { "EnemyDestroyAnim", "SpecialDestroy" })
		{
			Engine.PrefabContent["Prefabs/Enemy/DestroyAnimations/" + effect] = prefab =>
			{
				Clip(prefab.transform.Find("Anim").gameObject, typeof(AnimHandler), 0.5f, "DestroyHitAnimation");
				prefab.SetActive(false);
			};
		}
		Engine.PrefabContent["Prefabs/Enemy/DestroyAnimations/ModHitEffect"] = prefab => Clip(prefab.transform.Find("Anim").gameObject, typeof(HitEffect), 0.5f, "DestroyHitAnimation");
		Engine.PrefabContent["Prefabs/Attack/EnemyPassed"] = prefab => Clip(prefab.transform.Find("Anim").gameObject, typeof(EnemyPassed), 1f, "DestroyAnimation");

		// The backgrounds' far layers are textured quads whose scale the correction fits.
		foreach (string background in new[] { "Prefabs/Enviornment/BG", "Prefabs/Enviornment/BG_Finn" })
		{
			Engine.Prefabs[background] = new[] { typeof(ScrollCorrection) };
			Engine.PrefabContent[background] = prefab =>
			{
				prefab.transform.Find("mountains").gameObject.AddComponent<Renderer>();
				prefab.transform.Find("clouds").gameObject.AddComponent<Renderer>();
			};
		}
	}

	/// <summary>
	/// Makes the holder a collidable sprite boxed at the given size in its own units, on the given layer
	/// (none where the code sets it): Orthello's sprites collide through their box colliders.
	/// </summary>
	static GameObject Collidable(GameObject holder, string layer, float width, float height)
	{
		holder.AddComponent<OTAnimatingSprite>().collidable = true;
		holder.GetComponent<BoxCollider>().size = new Vector3(width, height, 1);
		if (layer != null)
		{
			holder.layer = LayerMask.NameToLayer(layer);
		}
		return holder;
	}

	/// <summary>A sword trail's tagged box, a sprite of the given width, which the code stretches as the hero attacks.</summary>
	static void SwordTrail(GameObject prefab, string tag, string layer, float width)
	{
		GameObject box = prefab.transform.Find(tag).gameObject;
		box.tag = tag;
		Collidable(box, layer, 1, 1).transform.localScale = new Vector3(width, 100, 1);
	}

	/// <summary>A cutscene prefab, tagged with its name, carries the script that its camera clip's end event calls.</summary>
	static void CutScene(string name, System.Type script, string endEvent)
	{
		Engine.PrefabContent["Prefabs/CutScenes/" + name] = prefab =>
		{
			prefab.tag = name;
			Clip(prefab, script, 1.5f, endEvent);
		};
	}

	/// <summary>The holder plays a clip of the given length, whose end event goes to the script beside it.</summary>
	static void Clip(GameObject holder, System.Type script, float length, string endEvent)
	{
		holder.AddComponent(script);
		Animator animator = holder.AddComponent<Animator>();
		animator.m_length = length;
		animator.m_endEvent = endEvent;
	}
	#endregion
}
