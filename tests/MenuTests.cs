/*
 * Starts the game into its main menu and drives the menu, settings, web pages, store links and
 * shop through named click handlers, touch drags and Escape. Click asserts that the handler fired
 * and then steps one frame, so each following check sees the settled panels. Results are read from
 * panel activeSelf flags, PlayerPrefs, the prefs file at Engine.PrefsPath,
 * Application.s_openedUrls and the shop items' price labels and bead sprites. Engine.Online
 * switches connectivity to reach the offline branches.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main menu's jobs, started as the player starts them.</summary>
public class MenuTests
{
	/// <summary>
	/// The lookup runs on every access, so the tests always get the current menu controller.
	/// </summary>
	static UIControllerMenu Menu { get { return GameObject.Find("UI").GetComponent<UIControllerMenu>(); } }

	/// <summary>
	/// This checks activeSelf only, unlike LevelTests' Shown: a panel under an inactive parent
	/// still counts as shown.
	/// </summary>
	static bool Shown(UIPanel panel) { return panel.gameObject.activeSelf; }

	static void Click(string handler)
	{
		// The handler name is passed as the assertion message, so a failed click names the
		// handler.
		Assert.True(Engine.Click(handler), handler);
		Engine.Frames(1);
	}

	[Fact]
	public void Start_reaches_the_main_menu_with_its_music_and_ad()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();

		Assert.NotNull(GameObject.Find("MainDriver").GetComponent<Main>());
		AudioSource music = GameObject.FindWithTag("MainMenuSound").GetComponent<AudioSource>();
		Assert.True(music.isPlaying && music.loop && !music.mute);
		Assert.Equal("zloop", music.clip.name);
		Assert.Equal("Fionna", PlayerPrefs.GetString("SelectedGame"));
		// The default of -1 means a result of 0 proves the key was written, not merely absent.
		Assert.Equal(0, PlayerPrefs.GetInt("FionaSound", -1));
		Assert.Equal("advertisements", GameObject.Find("UI").GetComponent<PlayHaven.PlayHavenContentRequester>().placement);
		Assert.True(Shown(Menu.m_UIpanelMainMenu));
		Assert.Empty(Debug.s_errors);
	}

	[Fact]
	public void Dragging_the_hero_button_scrolls_to_the_other_hero_who_then_plays()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();
		// Records where the background panel sits with the first hero selected, for the position
		// check after the drag.
		float fionnaStop = Menu.m_panelBG.transform.localPosition.x;

		Engine.Touch(1180, 100, new Vector2(1000, 100), new Vector2(850, 100), new Vector2(700, 100));
		Engine.Frames(60);

		Assert.True(Menu.m_bFinnSelect);
		Assert.False(Menu.m_bFionnaSelect);
		// Worked example: if the background started at x = 0, it must settle at 0 / 3 - 1024 + 13
		// = -1011.
		Assert.Equal(fionnaStop / 3 - 1024 + 13, Menu.m_panelBG.transform.localPosition.x);
		Assert.True(Menu.m_btnFionna.gameObject.activeSelf);
		Assert.False(Menu.m_btnFinn.gameObject.activeSelf);
		Click("OnClickPlay");
		Assert.Equal(EPlayerType.Finn, Main.m_eCurrentSelectedPlayerType);

		// A drag that starts off the hero buttons leaves the hero as it is.
		Click("OnClickMenu");
		Click("OnClickMenuClose");
		// This drag runs left to right low on the screen, away from the hero buttons.
		Engine.Touch(200, 600, new Vector2(600, 600), new Vector2(1000, 600));
		Engine.Frames(60);
		Assert.True(Menu.m_bFinnSelect);
	}

	[Fact]
	public void The_menu_panels_open_close_and_Escape_leads_back_then_quits()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();
		UIControllerMenu menu = Menu;

		Click("OnClickMenu");
		Assert.True(Shown(menu.m_UIpanelMenu) && !Shown(menu.m_UIpanelMainMenu));
		Assert.True(menu.m_UIpanelMenu.transform.Find("Anchor - Top/Panel/tex_Fionna").gameObject.activeSelf);
		Assert.False(menu.m_UIpanelMenu.transform.Find("Anchor - Top/Panel/tex_Finn").gameObject.activeSelf);
		Click("OnClickCredits");
		Assert.True(Shown(menu.m_UIpanelCredits) && !Shown(menu.m_UIpanelMenu));
		Click("OnClickClose");
		Assert.True(Shown(menu.m_UIpanelMenu) && !Shown(menu.m_UIpanelCredits));
		Click("OnClickInstructions");
		Assert.True(Shown(menu.m_UIpanelInstructions));
		Assert.True(menu.m_UIpanelInstructions.transform.Find("Anchor - Right/Fionna_Image").gameObject.activeSelf);
		// Escape steps back one panel level at a time. On the main menu, it quits.
		Engine.Key(KeyCode.Escape);
		Assert.True(Shown(menu.m_UIpanelMenu) && !Shown(menu.m_UIpanelInstructions));
		Click("OnClickSettings");
		Assert.True(Shown(menu.m_UIpanelSettings));
		Click("OnClickSettingsClose");
		Assert.True(Shown(menu.m_UIpanelMenu) && !Shown(menu.m_UIpanelSettings));
		Engine.Key(KeyCode.Escape);
		Assert.True(Shown(menu.m_UIpanelMainMenu) && !Shown(menu.m_UIpanelMenu));
		Assert.False(Engine.HasQuit);

		Engine.Key(KeyCode.Escape);
		Assert.True(Engine.HasQuit);
		// The selected game is found in the prefs file after the quit.
		Assert.Contains("SelectedGame\tstring\tFionna", File.ReadAllLines(Engine.PrefsPath));
	}

	[Fact]
	public void Sound_off_and_on_saves_the_setting_and_mutes_every_sound()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();
		AudioSource music = GameObject.FindWithTag("MainMenuSound").GetComponent<AudioSource>();
		Click("OnClickMenu");
		Click("OnClickSettings");
		Assert.True(Menu.m_btnSoundOff.gameObject.activeInHierarchy && !Menu.m_btnSoundOn.gameObject.activeSelf);

		Click("OnClickSoundOff");
		Assert.Equal(1, PlayerPrefs.GetInt("FionaSound"));
		Assert.False(Main.g_bSoundOn);
		Assert.True(music.mute);
		Assert.True(Menu.m_btnSoundOn.gameObject.activeSelf && !Menu.m_btnSoundOff.gameObject.activeSelf);
		// A clip played after sound is switched off comes out muted too, so the setting reaches
		// new sounds, not just the menu music.
		Assert.True(SoundManager.SharedInstance.PlayClip("Audio/ztink", 1f, false).mute);

		Click("OnClickSoundOn");
		Assert.Equal(0, PlayerPrefs.GetInt("FionaSound"));
		Assert.True(Main.g_bSoundOn);
		Assert.False(music.mute);
		Assert.True(Menu.m_btnSoundOff.gameObject.activeSelf && !Menu.m_btnSoundOn.gameObject.activeSelf);
	}

	[Fact]
	public void Reset_progress_zeroes_levels_gems_and_scores_and_writes_the_prices()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();
		PlayerPrefs.SetInt("sw_2", 3);
		PlayerPrefs.SetInt("finn_spl_1", 2);
		PlayerPrefs.SetInt("fionna_gems", 900);
		PlayerPrefs.SetInt("FinnHighScore", 4000);
		Transform item = Menu.m_UIShoppingforSwords.transform.Find("UIGridforSwordsFionna/ItemRootSword");
		// The bead is lit by hand so the test can see reset turn it off.
		item.Find("PanelBeads/UISpritebeadone").GetComponent<UISprite>().enabled = true;

		Click("OnClickResetGame");
		Assert.True(Shown(Menu.m_UIpanelResetPopup));
		Click("OnClickResetNo");
		Assert.False(Shown(Menu.m_UIpanelResetPopup));
		Assert.Equal(900, PlayerPrefs.GetInt("fionna_gems"));

		Click("OnClickResetGame");
		Click("OnClickResetYes");
		Assert.True(Shown(Menu.m_UIpanelResetYesPopup));
		foreach (string key in new[] { "sw_2", "finn_spl_1", "fionna_gems", "FinnHighScore" })
		{
			// Each key must read 0 under a default of -1, so reset writes zeros instead of
			// deleting the keys.
			Assert.Equal(0, PlayerPrefs.GetInt(key, -1));
		}
		// Reset also stores the starting prices, as strings.
		Assert.Equal("300", PlayerPrefs.GetString("GoldenSwordfionna"));
		Assert.Equal("6000", PlayerPrefs.GetString("LordRainicornfinn"));
		Assert.False(item.Find("PanelBeads/UISpritebeadone").GetComponent<UISprite>().enabled);
		Assert.Contains("FinnHighScore\tint\t0", File.ReadAllLines(Engine.PrefsPath));
		Engine.Frames(40);
		// The confirmation popup must hide on its own within 40 frames.
		Assert.False(Shown(Menu.m_UIpanelResetYesPopup));
	}

	[Fact]
	public void Terms_and_privacy_open_in_the_web_view_which_the_page_closes()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();

		Click("OnClickTerms");
		UniWebView view = Object.FindObjectOfType<UniWebView>();
		Assert.Equal(Const.m_stermsofUse, view.url);
		Engine.Frames(1);
		Assert.True(view.m_visible);

		// The page closing itself is simulated by broadcasting the close message the view listens
		// for.
		Engine.Broadcast("ReceivedMessage", "uniwebview://close");
		Engine.Frames(1);
		Assert.False(view.m_visible);
		Assert.Null(GameObject.Find("UniWebView"));

		// Offline the page fails to load, and the next open, back online, shows its page.
		Engine.Online = false;
		Click("OnClickPrivacy");
		Engine.Frames(1);
		// Offline, no view remains after the failed load.
		Assert.Null(Object.FindObjectOfType<UniWebView>());
		Engine.Online = true;
		Click("OnClickPrivacy");
		Assert.Equal(Const.m_sprivacyurl, Object.FindObjectOfType<UniWebView>().url);
		Engine.Frames(1);
		Assert.True(Object.FindObjectOfType<UniWebView>().m_visible);
	}

	[Fact]
	public void Rate_and_more_games_open_the_store_online_and_the_no_connection_panel_offline()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();

		Click("OnClickRateGame");
		Click("OnClickMoreCN");
		// Opened URLs are recorded in order; online, each click opens its link once.
		Assert.Equal(new[] { Const.m_srateGameurl, Const.m_smoreCNurl }, Application.s_openedUrls);

		Engine.Online = false;
		Engine.Frames(1);
		Click("OnClickRateGame");
		Assert.True(Shown(Menu.m_UIpanelNoConnection));
		Click("OnClickNoConnectionClose");
		Assert.False(Shown(Menu.m_UIpanelNoConnection));
		Click("OnClickMoreCN");
		Assert.True(Shown(Menu.m_UIpanelNoConnection));
		// Offline clicks open nothing, so the count stays at the two URLs opened online.
		Assert.Equal(2, Application.s_openedUrls.Count);
	}

	static GameObject Item(GameObject tab, string path) { return tab.transform.Find(path).gameObject; }

	/// <summary>A finger drags the shop's items 300 pixels, one item's width, to the left.</summary>
	static void DragToNextItem()
	{
		// Four touch points 100 pixels apart, from x = 640 to x = 340, at a fixed height.
		Engine.Touch(640, 360, new Vector2(540, 360), new Vector2(440, 360), new Vector2(340, 360));
		Engine.Frames(1);
	}

	/// <summary>
	/// The label shows the price of the next level, or "MAX" once an item is fully bought.
	/// </summary>
	static string Price(GameObject item) { return item.transform.Find("UILabelCurrentPrice").GetComponent<UILabel>().text; }

	/// <summary>
	/// Each bought level lights one more bead, named UISpritebeadone to UISpritebeadthree.
	/// </summary>
	static bool Bead(GameObject item, string bead) { return item.transform.Find("PanelBeads/" + bead).GetComponent<UISprite>().enabled; }

	[Fact]
	public void The_shop_opens_for_the_hero_with_saved_gems_prices_and_beads()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();
		PlayerPrefs.SetInt("fionna_gems", 350);
		PlayerPrefs.SetInt("sw_0", 1);
		GameObject sword = Item(Menu.m_UIShoppingforSwords, "UIGridforSwordsFionna/ItemGoldenSword");

		Click("OnClickPlay");
		Click("OnClickStoryShop");

		Assert.True(Shown(Menu.m_UIpanelShopping) && !Shown(Menu.m_UIpanelShoppingforFinn) && !Shown(Menu.m_UIpanelStory));
		Assert.Equal("350", Menu.gem_text.text);
		// The golden sword at level 1 shows 400, its next price, and 350 gems are too few, so the
		// inactive buy button is shown.
		Assert.Equal("400", Price(sword));
		Assert.True(Bead(sword, "UISpritebeadone") && !Bead(sword, "UISpritebeadtwo"));
		Assert.True(Menu.m_btnBuyInactive.activeSelf && !Menu.m_btnBuyActive.activeSelf);
		Assert.Empty(Debug.s_errors);
	}

	[Fact]
	public void Gems_just_earned_count_up_on_the_shop_label()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();
		PlayerPrefs.SetInt("fionna_gems", 1000);
		// Worked example: 1000 gems saved with 30 just earned, so the label starts from around 970
		// and counts up. It must reach 1000 within the 42 frames stepped, and the earned count
		// then goes back to 0.
		UIControllerMenu.g_iEarnedGems = 30;

		Click("OnClickPlay");
		Click("OnClickStoryShop");
		Engine.Frames(2);
		int shown = int.Parse(Menu.gem_text.text);
		Assert.InRange(shown, 970, 999);
		Engine.Frames(40);
		Assert.Equal("1000", Menu.gem_text.text);
		Assert.Equal(0, UIControllerMenu.g_iEarnedGems);
	}

	[Fact]
	public void Buying_deducts_gems_saves_the_level_lights_a_bead_up_to_max_and_a_dear_item_buys_nothing()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();
		PlayerPrefs.SetInt("fionna_gems", 1500);
		GameObject sword = Item(Menu.m_UIShoppingforSwords, "UIGridforSwordsFionna/ItemGoldenSword");
		Click("OnClickPlay");
		Click("OnClickStoryShop");
		Assert.True(Menu.m_btnBuyActive.activeSelf);

		Click("OnClickShoppingBuy");
		// Buying from level 0 costs 300: 1500 - 300 = 1200.
		Assert.Equal(1200, PlayerPrefs.GetInt("fionna_gems"));
		Assert.Equal(1, PlayerPrefs.GetInt("sw_0"));
		Assert.True(Bead(sword, "UISpritebeadone"));
		Assert.Equal("400", Price(sword));
		Assert.Equal("400", PlayerPrefs.GetString("GoldenSwordfionna"));

		Click("OnClickShoppingBuy");
		Assert.False(Bead(sword, "UISpritebeadthree"));
		Click("OnClickShoppingBuy");
		// Three buys total 1200 gems spent: 300, then 400, then 1200 - 400 - 300 = 500 for the
		// third.
		Assert.Equal(300, PlayerPrefs.GetInt("fionna_gems"));
		Assert.Equal(3, PlayerPrefs.GetInt("sw_0"));
		Assert.True(Bead(sword, "UISpritebeadthree"));
		Assert.Equal("MAX", Price(sword));
		// At the maximum level, neither buy button is shown.
		Assert.False(Menu.m_btnBuyActive.activeSelf || Menu.m_btnBuyInactive.activeSelf);

		// The next sword, brought to the centre, costs 600: too dear for the 300 left.
		DragToNextItem();
		GameObject root = Item(Menu.m_UIShoppingforSwords, "UIGridforSwordsFionna/ItemRootSword");
		// The centred item comes from CenterAnimation.CurrentItem, which must be the exact
		// root-sword object.
		Assert.Same(root, CenterAnimation.CurrentItem());
		Assert.True(Menu.m_btnBuyInactive.activeSelf && !Menu.m_btnBuyActive.activeSelf);
		Click("OnClickShoppingBuy");
		Assert.Equal(300, PlayerPrefs.GetInt("fionna_gems"));
		Assert.Equal(0, PlayerPrefs.GetInt("sw_1"));
		Assert.Equal("600", Price(root));
	}

	[Fact]
	public void The_shop_leads_back_to_the_main_menu_and_its_music()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();
		Click("OnClickPlay");
		Click("OnClickStoryPlay");
		Assert.NotNull(GameObject.FindWithTag("FionnaSound"));
		Engine.Frames(1);
		Click("OnClickQuitGame");
		Engine.Frames(2);
		Click("OnClickStoryShop");

		Click("OnClickShoppingMainmenu");
		Assert.True(Shown(Menu.m_UIpanelMainMenu) && !Shown(Menu.m_UIpanelShopping));
		AudioSource[] sounds = Object.FindObjectsOfType<AudioSource>();
		// Only one AudioSource may be left, the main menu's looping clip, so the level's music
		// must be gone after quitting.
		Assert.Equal("zloop", Assert.Single(sounds).clip.name);
		Assert.Equal("MainMenuSound", sounds[0].tag);
		Assert.Same(sounds[0].gameObject, GameObject.FindWithTag("MainMenuSound"));
	}

	[Fact]
	public void Finns_shop_switches_tabs_and_buys_the_item_centred_in_view()
	{
		if (Launch.Elsewhere(this)) return;
		Launch.Game();
		PlayerPrefs.SetInt("finn_gems", 1000);
		UIControllerMenu menu = Menu;
		GameObject energy = Item(menu.m_UIShoppingforPotionsFinn, "UIGridforPotionsFinn/ItemEnergy");
		// This drag selects the other hero, so the shop opens on that hero's panel.
		Engine.Touch(1180, 100, new Vector2(1000, 100), new Vector2(850, 100), new Vector2(700, 100));
		Engine.Frames(60);

		Click("OnClickPlay");
		Click("OnClickStoryShop");
		Assert.True(Shown(menu.m_UIpanelShoppingforFinn) && !Shown(menu.m_UIpanelShopping));
		// The gem_text_fionna label shows the finn_gems value on this panel.
		Assert.Equal("1000", menu.gem_text_fionna.text);
		Assert.True(menu.m_UIShoppingforSwordsFinn.activeSelf && !menu.m_UIShoppingforPotionsFinn.activeSelf);

		Click("OnClickShoppingPotionsFinn");
		Assert.True(menu.m_UIShoppingforPotionsFinn.activeSelf && !menu.m_UIShoppingforSwordsFinn.activeSelf);
		// The selected tab's button has its collider turned off, so it cannot be clicked again.
		Assert.False(menu.m_btnPotionsFinn.collider.enabled);
		// g_passingShopObj holds the item currently centred. The centred item plays ShopItemsAnim,
		// and one that moves away plays ShopItemAnimIdle.
		Assert.Same(energy, UIControllerMenu.g_passingShopObj);
		Assert.Equal("ShopItemsAnim", energy.GetComponent<Animation>().m_played);
		Assert.Equal("400", Price(energy));

		// A drag brings the flight potion, 600 for Finn, to the centre, and buy buys it.
		DragToNextItem();
		GameObject flight = Item(menu.m_UIShoppingforPotionsFinn, "UIGridforPotionsFinn/ItemFlight");
		Assert.Same(flight, UIControllerMenu.g_passingShopObj);
		Assert.Equal("ShopItemAnimIdle", energy.GetComponent<Animation>().m_played);
		Assert.True(menu.m_btnBuyActiveFinn.activeSelf);
		Click("OnClickShoppingBuy");
		// The flight potion costs 600 at level 0: 1000 - 600 = 400. Its next level then shows 800.
		Assert.Equal(400, PlayerPrefs.GetInt("finn_gems"));
		Assert.Equal(1, PlayerPrefs.GetInt("finn_po_1"));
		Assert.Equal("800", Price(flight));
		Assert.True(Bead(flight, "UISpritebeadone"));

		Click("OnClickShoppingSpecialsFinn");
		Assert.True(menu.m_UIShoppingforSpecialPowersFinn.activeSelf && !menu.m_UIShoppingforPotionsFinn.activeSelf);
		// The handler name is spelled this way in the menu's click handlers, and the test must use
		// it exactly.
		Click("OnClickShoppinSwordsFinn");
		Assert.True(menu.m_UIShoppingforSwordsFinn.activeSelf && !menu.m_UIShoppingforSpecialPowersFinn.activeSelf);
	}
}
