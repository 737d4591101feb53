/*
 * Drives the level as a player would and checks what the game shows afterwards. StartLevel
 * launches the game, runs an optional setup step, then clicks through the menu's two play buttons.
 * After that, the tests inject taps, gestures and events through Engine and EventHandler. They
 * read results from HUD labels under the object tagged GameHud, from Global statics, from
 * PlayerPrefs and the prefs file, and from Debug.s_errors. RunUntil and EnemyNearHero poll once
 * per frame under a frame cap, so timing-dependent checks wait for a state instead of sleeping a
 * fixed time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The level's jobs, from the menu's play button on, as the player starts them.</summary>
public class LevelTests
{
	/// <summary>
	/// Paths built from this prefix are passed to Hud, which searches below the GameHud-tagged
	/// object. The trailing slash lets callers append a child path directly.
	/// </summary>
	const string HUD = "Camera/Anchor/HUDPanel/";

	/// <summary>
	/// A missing tag or path ends in a NullReferenceException rather than an assertion message,
	/// because the result is dereferenced at once.
	/// </summary>
	static Transform Hud(string path) { return GameObject.FindWithTag("GameHud").transform.Find(path); }

	static string Label(string path) { return Hud(path).GetComponent<UILabel>().text; }

	/// <summary>
	/// The lookup runs on every access, so it is null whenever the hero object is absent, for
	/// example during a cutscene.
	/// </summary>
	static GameObject Hero { get { return GameObject.Find("Player"); } }

	/// <summary>Starts Fionna's level from the menu's play buttons.</summary>
	static void StartLevel(System.Action before = null)
	{
		Launch.Game();
		if (before != null)
		{
			before();
		}
		// Engine.Click reports whether the named handler fired, and the assertion fails the test
		// if it did not.
		Assert.True(Engine.Click("OnClickPlay"));
		Engine.Frames(1);
		Assert.True(Engine.Click("OnClickStoryPlay"));
		Engine.Frames(2);
	}

	/// <summary>Whether the point is ahead of the hero, within a tap's reach, at about the hero's height.</summary>
	static bool InReach(Vector3 point)
	{
		Vector3 hero = Hero.transform.position;
		return point.x - hero.x > 100 && point.x - hero.x < 600 && Mathf.Abs(point.y - hero.y) < 200;
	}

	/// <summary>Waits for an enemy to come within reach of the hero.</summary>
	static OTObject EnemyNearHero()
	{
		GameObject root = GameObject.Find("RootObject");
		// Scans for up to 600 frames, taking the first enemy-layer object under RootObject that
		// InReach accepts.
		for (int frame = 0; frame < 600; frame++)
		{
			OTObject near = root.GetComponentsInChildren<OTObject>().FirstOrDefault(o => o.layer == LayerMask.NameToLayer("Enemies") && InReach(o.transform.position));
			if (near != null)
			{
				return near;
			}
			Engine.Frames(1);
		}
		// Throwing an xUnit exception fails the test with a readable message instead of handing
		// null to callers.
		throw new Xunit.Sdk.XunitException("no enemy came near the hero");
	}

	static void Tap(Vector3 world)
	{
		// Converts through the main camera so callers can aim at world positions. Only the screen
		// x and y reach the touch.
		Vector3 screen = Camera.main.WorldToScreenPoint(world);
		Engine.Touch(screen.x, screen.y);
	}

	[Fact]
	public void Playing_starts_the_level_with_the_hud_the_hero_on_the_ride_and_enemy_waves()
	{
		// Each test returns at once when Launch.Elsewhere reports true, so its body runs only when
		// that call returns false.
		if (Launch.Elsewhere(this)) return;
		StartLevel();

		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("0", Label(HUD + "Anchor - TopLeft/lbl_Scorepoints"));
		Assert.Equal("0", Label(HUD + "Anchor - Top/lbl_Gems"));
		Assert.Equal(1f, Hud(HUD + "Anchor - TopRight/Panel/tex_energyBG/tex_energyFill").GetComponent<UISprite>().fillAmount);
		Assert.NotNull(GameObject.Find("BG(Clone)"));
		Assert.Equal("PlayerRide(Clone)", Hero.transform.parent.name);
		AudioSource music = GameObject.FindWithTag("FionnaSound").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal("zloop1", music.clip.name);

		// Sixty frames give the enemy manager time to fill its list and put enemies under
		// RootObject.
		Engine.Frames(60);
		Assert.NotEmpty(EnemyManager.Instance.m_pszEnemyList);
		Assert.True(GameObject.Find("RootObject").transform.childCount > 0);
		Assert.Empty(Debug.s_errors);

		// A HUD shown again after the main menu is a new one, which hears the points.
		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_SHOW_MAIN_MENU);
		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_SHOW_HUD);
		// The event's payload of 100 is expected to appear verbatim on the score label after one
		// frame.
		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_UPDATE_POINTS, 100);
		Engine.Frames(1);
		Assert.Equal("100", Label(HUD + "Anchor - TopLeft/lbl_Scorepoints"));
	}

	[Fact]
	public void A_tap_attacks_the_enemy_it_hits_which_scores_points_and_gems_after_the_attack()
	{
		if (Launch.Elsewhere(this)) return;
		StartLevel();

		OTObject target = EnemyNearHero();
		// Single also asserts that exactly one Enemy in the list wraps the found object.
		Enemy enemy = EnemyManager.Instance.m_pszEnemyList.Single(e => e.m_ptrGameObject == target.gameObject);
		int health = enemy.Health;
		Tap(target.transform.position);
		Engine.Frames(5);
		Assert.True(enemy.Health < health);
		// After five frames the hit has already lowered health, but the score is still zero.
		// Points are only expected once the attack has played out.
		Assert.Equal("0", Label(HUD + "Anchor - TopLeft/lbl_Scorepoints"));
		Engine.Frames(60);
		// Worked example: if Global.EnemyHitted is 1 after the hit, the label must read "100".
		Assert.Equal((100 * Global.EnemyHitted).ToString(), Label(HUD + "Anchor - TopLeft/lbl_Scorepoints"));
		Assert.True(int.Parse(Label(HUD + "Anchor - Top/lbl_Gems")) > 0);
		Assert.Empty(Debug.s_errors);
	}

	[Fact]
	public void A_tap_that_hits_nothing_costs_ten_energy()
	{
		if (Launch.Elsewhere(this)) return;
		StartLevel();

		// Aims at a world point the test expects to be empty. Energy falls from its starting value
		// of 100 to 90.
		Tap(new Vector3(500, 300, 0));
		Engine.Frames(120);
		Assert.Equal(90, Global.PlayerEnergy);
		Assert.Equal("0", Label(HUD + "Anchor - TopLeft/lbl_Scorepoints"));
		// The final argument makes the comparison round both values to one decimal, so a fill of
		// 0.9 within rounding passes.
		Assert.Equal(0.9f, Hud(HUD + "Anchor - TopRight/Panel/tex_energyBG/tex_energyFill").GetComponent<UISprite>().fillAmount, 1);

		// So does a miss with the root sword.
		Collect(EPowerCategory.Swords, 1, 1);
		Tap(new Vector3(-300, 340, 0));
		Engine.Frames(120);
		Assert.Equal(80, Global.PlayerEnergy);
	}

	/// <summary>
	/// This uses activeInHierarchy, so a panel whose parent is inactive counts as hidden.
	/// </summary>
	static bool Shown(string path) { return Hud(path).gameObject.activeInHierarchy; }

	static void RunUntil(System.Func<bool> done, int frames = 3000)
	{
		// The condition is checked before every frame, so the loop stops as soon as it holds. The
		// final assertion is what fails a wait that ran out of frames; with a limit of 0 only that
		// check runs.
		for (int frame = 0; frame < frames && !done(); frame++)
		{
			Engine.Frames(1);
		}
		Assert.True(done());
	}

	[Fact]
	public void Enemies_meeting_the_ride_drain_energy_until_the_game_is_over()
	{
		if (Launch.Elsewhere(this)) return;
		StartLevel();

		RunUntil(() => Global.PlayerEnergy < 100);
		// A single enemy meeting the ride costs exactly 5 energy.
		Assert.Equal(95, Global.PlayerEnergy);
		// The enemy blew up on the ride; its effect goes at the end of its clip.
		GameObject effect = GameObject.Find("destroyAnim");
		Assert.NotNull(effect);
		// Unity's overloaded equality makes a destroyed object compare equal to null, which is
		// what this wait relies on.
		RunUntil(() => effect == null, 60);
		RunUntil(() => Shown("Camera/Anchor/GameOverPanel"));
		Assert.Equal(0, Global.PlayerEnergy);
		// At game over, energy must be exactly 0 and the HUD must be hidden.
		Assert.False(Shown(HUD));
	}

	static FieldInfo Field(string name)
	{
		// Reads private instance fields of EnemyManager by name. An unknown name yields null, and
		// the following GetValue or SetValue then throws.
		return typeof(EnemyManager).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
	}

	[Fact]
	public void Each_wave_holds_its_kinds_counts_and_each_kind_its_box_bob_and_height()
	{
		if (Launch.Elsewhere(this)) return;
		StartLevel();
		EnemyManager enemies = EnemyManager.Instance;
		// The private wave spawner is invoked directly, so each loop pass creates one wave without
		// waiting on gameplay.
		MethodInfo spawnWave = typeof(EnemyManager).GetMethod("SpawnEnemies", BindingFlags.Instance | BindingFlags.NonPublic);
		HashSet<int> played = new HashSet<int>();
		// Sixty easy waves, sixty normal ones, then hard ones.
		for (int wave = 0; wave < 180; wave++)
		{
			// Waves 0 to 59 run with both counters set, waves 60 to 119 with only gonormal set,
			// and waves 120 to 179 with neither.
			Field("goeasy").SetValue(enemies, wave < 60 ? 3 : 0);
			Field("gonormal").SetValue(enemies, wave < 120 ? 2 : 0);
			spawnWave.Invoke(enemies, null);
			int id = (int)Field("currentWave").GetValue(enemies);
			// The combination table is keyed by the wave id as a string. Each entry holds
			// CountOne, CountTwo and TypesTwo.
			Hashtable counts = (Hashtable)((Hashtable)Field("m_pTypeCountCombination").GetValue(enemies))[id.ToString()];
			int total = (int)Field("enemyTotalGeneratedCount").GetValue(enemies);
			// The first total entries of m_pszWave are taken to be the types generated for this
			// wave.
			List<int> read = ((List<int>)Field("m_pszWave").GetValue(enemies)).GetRange(0, total);
			Assert.Equal((int)counts["CountOne"] + (int)counts["CountTwo"], total);
			// Exactly CountTwo of those entries must have the TypesTwo type.
			Assert.Equal((int)counts["CountTwo"], read.Count(type => type == (int)counts["TypesTwo"]));
			played.Add(id);
		}
		// The distinct wave ids seen over all 180 spawns must match this sorted list exactly, with
		// no ids missing and none extra.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 11, 12, 13, 14, 15, 16, 17, 18, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41 }, played.OrderBy(id => id));

		System.Func<EEnemyType, string, float, Enemy> spawn = (type, name, y) =>
		{
			enemies.AddEnemyOnRootObjectAtPosition(new Vector3(0, y, -8), type, name, 0);
			// Takes the last list entry as the new enemy, so this relies on
			// AddEnemyOnRootObjectAtPosition appending to m_pszEnemyList.
			return enemies.m_pszEnemyList.Last();
		};
		Enemy burger = spawn(EEnemyType.BurgerTwo, "EnemyBurger", 0);
		Enemy low = spawn(EEnemyType.BurgerOne, "EnemyBurger", -100);
		Enemy[] gums = { spawn(EEnemyType.GreenGum, "EnemyGum", 0), spawn(EEnemyType.YellowGum, "EnemyGum", 0) };
		float[] gumHeights = gums.Select(gum => gum.m_ptrGameObject.transform.position.y).ToArray();
		Engine.Frames(1);
		BoxCollider box = burger.m_ptrGameObject.GetComponent<BoxCollider>();
		Assert.Equal(new Vector2(170, 160), new Vector2(box.size.x, box.size.y));
		// A gum starts part way through its bob, not from its end.
		for (int i = 0; i < gums.Length; i++)
		{
			// After one frame, each gum may have moved at most half a unit from its spawn height.
			Assert.InRange(gums[i].m_ptrGameObject.transform.position.y - gumHeights[i], -0.5f, 0.5f);
		}

		// An enemy knocked back below the middle of the screen bobs on there.
		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_ENEMY_GOT_HIT, low.m_ptrGameObject.GetComponent<OTObject>());
		// The state changes inside TriggerEvent itself, because no frame is stepped before this
		// check.
		Assert.Equal(EEnemyState.BumpBack, low.getEnemyState());
		RunUntil(() => low.getEnemyState() == EEnemyState.Idle, 120);
		for (int frame = 0; frame < 120; frame++)
		{
			Engine.Frames(1);
			// Checks every one of 120 frames that the enemy stays below y = -20, not just the last
			// one.
			Assert.True(low.m_ptrGameObject.transform.position.y < -20);
		}
	}

	[Fact]
	public void A_fall_plays_the_cutscenes_which_bring_a_new_hero_and_the_game_over_keeps_the_run()
	{
		if (Launch.Elsewhere(this)) return;
		StartLevel();
		PlayerPrefs.SetInt("fionna_gems", 40);
		PlayerPrefs.SetInt("FionnaHighScore", 60);
		// The reference is kept because FindWithTag only returns active objects, and the HUD is
		// expected to go inactive during the cutscene.
		GameObject hud = GameObject.FindWithTag("GameHud");
		Tap(EnemyNearHero().transform.position);

		RunUntil(() => GameObject.Find("CutSceneOne(Clone)") != null);
		// Energy is sampled when the first cutscene appears; after the cutscenes the hero must
		// have exactly 15 less.
		int energy = Global.PlayerEnergy;
		Assert.False(hud.activeSelf);
		Assert.Null(Hero);
		Assert.Equal(1f, Camera.main.farClipPlane);
		RunUntil(() => GameObject.Find("CutSceneThree(Clone)") != null, 300);
		RunUntil(() => Hero != null, 300);
		Assert.Null(GameObject.FindWithTag("CutSceneOne"));
		Assert.Equal(1000f, Camera.main.farClipPlane);
		Assert.True(hud.activeSelf);
		Assert.Equal("PlayerRide(Clone)", Hero.transform.parent.name);
		Assert.Equal(energy - 15, Global.PlayerEnergy);
		string points = Label(HUD + "Anchor - TopLeft/lbl_Scorepoints");
		int gems = int.Parse(Label(HUD + "Anchor - Top/lbl_Gems"));
		// Points above the high score of 60 planted earlier guarantee the "New Best Score!" path.
		Assert.True(int.Parse(points) > 60 && gems > 0);

		RunUntil(() => Shown("Camera/Anchor/GameOverPanel"));
		string panel = "Camera/Anchor/GameOverPanel/Anchor - Center/Panel/";
		Assert.Equal(points, Label(panel + "lbl_ScoreCount"));
		Assert.Equal(gems.ToString(), Label(panel + "lbl_GemsCount"));
		Assert.Equal("New Best Score!", Label(panel + "lbl_HighScore"));
		Assert.Equal(int.Parse(points), PlayerPrefs.GetInt("FionnaHighScore"));
		Assert.Equal(40 + gems, PlayerPrefs.GetInt("fionna_gems"));
		// The prefs file is checked line by line in the form key, tab, type, tab, value, proving
		// the values were written out and not just held in memory.
		Assert.Contains("fionna_gems\tint\t" + (40 + gems), System.IO.File.ReadAllLines(Engine.PrefsPath));
		Assert.Contains("FionnaHighScore\tint\t" + points, System.IO.File.ReadAllLines(Engine.PrefsPath));
		// The earned gems are handed to the menu so the shop's gem label can count up to the new
		// total.
		Assert.Equal(gems, UIControllerMenu.g_iEarnedGems);

		Assert.True(Engine.Click("OnClickNext"));
		Engine.Frames(2);
		UIControllerMenu menu = GameObject.Find("UI").GetComponent<UIControllerMenu>();
		Assert.True(menu.m_UIpanelShopping.gameObject.activeSelf);
		Assert.False(menu.m_UIpanelMainMenu.gameObject.activeSelf);
		// Thirty frames let the shop's gem label reach the saved total of 40 plus the run's gems.
		Engine.Frames(30);
		Assert.Equal((40 + gems).ToString(), menu.gem_text.text);
	}

	[Fact]
	public void Finns_fall_plays_his_cutscenes_which_bring_him_back_on_the_ride()
	{
		if (Launch.Elsewhere(this)) return;
		StartLevel(() =>
		{
			// The same leftward drag across the hero button that MenuTests uses selects the other
			// hero before the level loads.
			Engine.Touch(1180, 100, new Vector2(1000, 100), new Vector2(850, 100), new Vector2(700, 100));
			Engine.Frames(60);
		});

		Tap(new Vector3(500, 300, 0));
		RunUntil(() => GameObject.Find("FinnCutSceneThree(Clone)") != null, 600);
		// No GameHud-tagged object is found while the cutscene plays, because FindWithTag skips
		// inactive objects.
		Assert.Null(GameObject.FindWithTag("GameHud"));
		RunUntil(() => Hero != null, 300);
		Assert.Null(GameObject.FindWithTag("FinnCutSceneOne"));
		Assert.NotNull(GameObject.FindWithTag("GameHud"));
		Assert.Equal("PlayerRide(Clone)", Hero.transform.parent.name);
	}

	[Fact]
	public void A_bought_sword_spawns_as_a_powerup_and_catching_it_arms_the_hero()
	{
		if (Launch.Elsewhere(this)) return;
		// Setting sw_0 to 2 before the level loads makes the sword power-up appear. Catching it
		// gives a weapon power of 2.
		StartLevel(() => PlayerPrefs.SetInt("sw_0", 2));

		RunUntil(() => GameObject.Find("PowerUp(Clone)") != null);
		Transform bg = GameObject.Find("PowerUp(Clone)").transform.Find("Bg");
		Assert.Equal(0, Global.Weapon);
		// Waits until the power-up is within tap reach, since a tap only counts within InReach's
		// range.
		RunUntil(() => InReach(bg.position));
		Tap(bg.position);
		Engine.Frames(10);

		Assert.Equal(1, Global.Weapon);
		Assert.Equal(2, Global.WeaponPower);
		Assert.True(Global.IsPowerCollected);

		// Once the hero is free to swing again, the golden sword leaves its trail, whose box the code stretches.
		RunUntil(() =>
		{
			// Taps once per frame until the trail's collider appears, for up to 60 frames.
			Tap(new Vector3(300, 0, 0));
			return GameObject.FindWithTag("GoldenCollider") != null;
		}, 60);
		Assert.Empty(Debug.s_errors);
	}

	[Fact]
	public void Bought_potions_and_specials_without_swords_wait_for_their_turn()
	{
		if (Launch.Elsewhere(this)) return;
		StartLevel(() =>
		{
			PlayerPrefs.SetInt("po_0", 1);
			PlayerPrefs.SetInt("spl_0", 1);
		});

		// For the first 300 frames no power-up may exist. A further 300 frames are then allowed
		// for one to appear.
		Engine.Frames(300);
		Assert.Null(GameObject.Find("PowerUp(Clone)"));
		RunUntil(() => GameObject.Find("PowerUp(Clone)") != null, 300);
	}

	[Fact]
	public void Pause_freezes_the_game_and_after_resume_the_hero_answers_taps_again()
	{
		if (Launch.Elsewhere(this)) return;
		StartLevel();
		InGameUIControllerMenu menu = GameObject.Find("InGameUI").GetComponent<InGameUIControllerMenu>();

		Assert.True(Engine.Click("OnClickPause"));
		Engine.Frames(1);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("Camera/Anchor/PausePanel"));
		// While sound is on, the sound-off button is the one shown.
		Assert.True(menu.m_ptrSoundOff.activeInHierarchy && !menu.m_ptrSoundOn.activeSelf);
		Assert.True(Hud("Camera/Anchor/PausePanel/Anchor - Left/FionnaTex").gameObject.activeSelf);
		Assert.False(Hud("Camera/Anchor/PausePanel/Anchor - Left/FinnTex").gameObject.activeSelf);
		Tap(new Vector3(500, 300, 0));
		// A tap while paused must not move the hero, who stays on the ride. After resume the same
		// tap takes the hero off the ride.
		Assert.Equal("PlayerRide(Clone)", Hero.transform.parent.name);

		Assert.True(Engine.Click("OnClickResume"));
		Engine.Frames(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("Camera/Anchor/PausePanel"));
		Tap(new Vector3(500, 300, 0));
		Assert.Null(Hero.transform.parent);

		// Escape toggles the pause on and off, and losing application focus pauses the game.
		Engine.Key(KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Engine.Key(KeyCode.Escape);
		Assert.Equal(1f, Time.timeScale);
		Engine.Broadcast("OnApplicationFocus", false);
		Assert.Equal(0f, Time.timeScale);

		Assert.True(Engine.Click("OnClickSoundOff"));
		Assert.True(GameObject.FindWithTag("FionnaSound").GetComponent<AudioSource>().mute);
		// The FionaSound pref is 1 while sound is off. MenuTests shows it as 0 while sound is on.
		Assert.Equal(1, PlayerPrefs.GetInt("FionaSound"));
		Assert.True(menu.m_ptrSoundOn.activeSelf && !menu.m_ptrSoundOff.activeSelf);
		Assert.True(Engine.Click("OnClickSoundOn"));
		Assert.False(GameObject.FindWithTag("FionnaSound").GetComponent<AudioSource>().mute);

		// Escape on the game-over panel does not pause.
		Assert.True(Engine.Click("OnClickResume"));
		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_GAME_OVER);
		Engine.Key(KeyCode.Escape);
		Assert.True(Shown("Camera/Anchor/GameOverPanel"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("Camera/Anchor/PausePanel"));
	}

	[Fact]
	public void Quitting_tears_the_level_down_and_returns_to_the_main_menu()
	{
		if (Launch.Elsewhere(this)) return;
		StartLevel();
		Engine.Frames(120);

		Assert.True(Engine.Click("OnClickQuitGame"));
		Engine.Frames(2);

		Assert.Equal(0, Application.loadedLevel);
		// Quitting clears the enemy list to null rather than emptying it.
		Assert.Null(EnemyManager.Instance.m_pszEnemyList);
		Assert.Null(Hero);
		Assert.Null(GameObject.Find("RootObject"));
		Assert.Equal(EUIState.MainMenu, UIController.Instance.GetState());
		Assert.True(GameObject.Find("UI").GetComponent<UIControllerMenu>().m_UIpanelMainMenu.gameObject.activeSelf);
		Assert.Empty(Debug.s_errors);

		// Story play from the main menu must rebuild the level from scratch, including a new ride
		// and fresh enemies.
		Assert.True(Engine.Click("OnClickStoryPlay"));
		Engine.Frames(2);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("PlayerRide(Clone)", Hero.transform.parent.name);
		Engine.Frames(60);
		Assert.NotEmpty(EnemyManager.Instance.m_pszEnemyList);
	}

	[Fact]
	public void Each_finished_hint_brings_on_the_next()
	{
		if (Launch.Elsewhere(this)) return;
		StartLevel();

		// The tap hint's animator must be playing HintTapAnim as soon as the level starts.
		Assert.Equal("HintTapAnim", GameObject.Find("TapHint(Clone)").GetComponentInChildren<Animator>().m_played);
		RunUntil(() => GameObject.Find("MultipleHint(Clone)") != null, 200);
		Assert.Null(GameObject.Find("TapHint(Clone)"));
		RunUntil(() => GameObject.Find("EnemyPassHint(Clone)") != null, 200);
		Assert.Null(GameObject.Find("MultipleHint(Clone)"));
		RunUntil(() => GameObject.Find("EnemyPassHint(Clone)") == null, 200);
		Engine.Frames(200);
		// Once the last hint is gone, no AnimationCallBacks component may remain in the scene.
		Assert.Empty(Object.FindObjectsOfType<AnimationCallBacks>());
	}

	[Fact]
	public void The_vampire_special_takes_the_ride_off_and_back_then_sends_a_vampire_for_its_level()
	{
		if (Launch.Elsewhere(this)) return;
		StartLevel();
		GameObject ride = Hero.transform.parent.gameObject;
		Vector3 scale = ride.transform.localScale;

		// This payload matches what Collect(EPowerCategory.Specials, 3, 2) would send.
		System.Collections.Hashtable collected = new System.Collections.Hashtable();
		collected.Add("category", (int)EPowerCategory.Specials);
		collected.Add("itemId", 3);
		collected.Add("level", 2);
		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_POWER_COLLECTED, collected);
		Assert.True(Global.VampirePower);
		// The ride grows by a factor of 1.2 at once, compared to three decimals.
		Assert.Equal(scale.x * 1.2f, ride.transform.localScale.x, 3);
		// A pause on the way neither grows the ride again nor starts another move.
		Assert.True(Engine.Click("OnClickPause"));
		Assert.True(Engine.Click("OnClickResume"));
		Assert.Equal(scale.x * 1.2f, ride.transform.localScale.x, 3);

		// The ride is deactivated during the move.
		RunUntil(() => !ride.activeSelf, 120);
		// The ride went to 70 units right of where its prefab spawned (the origin).
		Assert.Equal(70f, ride.transform.position.x, 1);
		Assert.Null(Object.FindObjectOfType<Vampire>());
		RunUntil(() => Object.FindObjectOfType<Vampire>() != null, 120);
		// The ride comes back at x = -2380 at its original scale, and the vampire lives for 8
		// seconds at level 2.
		Assert.Equal(-2380f, ride.transform.position.x, 1);
		Assert.Equal(scale.x, ride.transform.localScale.x, 3);
		Assert.Equal(8f, Object.FindObjectOfType<Vampire>().LifeTime);
	}

	static void Collect(EPowerCategory category, int itemId, int level)
	{
		// The payload is a Hashtable with category as the enum's int value, plus itemId and level.
		// Callers assert right after the call, so they rely on the handler acting within
		// TriggerEvent.
		System.Collections.Hashtable collected = new System.Collections.Hashtable();
		collected.Add("category", (int)category);
		collected.Add("itemId", itemId);
		collected.Add("level", level);
		EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_POWER_COLLECTED, collected);
	}

	[Fact]
	public void Collected_potions_and_specials_take_effect()
	{
		if (Launch.Elsewhere(this)) return;
		StartLevel();

		for (int passed = 0; passed < 8; passed++)
		{
			// Eight passes lower energy, so the first potion's gain can be seen. The second potion
			// brings it to 100.
			EventHandler.SharedInstance().TriggerEvent(EventId.EVENT_ENEMY_PASSED, -5);
		}
		Collect(EPowerCategory.Potions, 0, 1);
		Assert.Equal(95, Global.PlayerEnergy);
		Collect(EPowerCategory.Potions, 0, 1);
		Assert.Equal(100, Global.PlayerEnergy);

		Collect(EPowerCategory.Potions, 2, 1);
		Assert.True(GameObject.Find("Powerup_Frozen_Top").activeSelf);

		Collect(EPowerCategory.Specials, 0, 1);
		Collect(EPowerCategory.Specials, 1, 2);
		Collect(EPowerCategory.Specials, 2, 3);
		// Specials 0, 1 and 2 at levels 1, 2 and 3 get life times of 6, 8 and 10 seconds.
		Assert.Equal(6f, Object.FindObjectOfType<KnifeSpawner>().LifeTime);
		Assert.Equal(8f, Object.FindObjectOfType<FireBallSpawner>().LifeTime);
		Assert.Equal(10f, Object.FindObjectOfType<RobotHelp>().LifeTime);
		Engine.Frames(120);
		Assert.NotNull(GameObject.Find("Knife(Clone)"));
		Assert.NotNull(GameObject.Find("FireBall(Clone)"));
		// The knives, fireballs and missiles have brought enemies down for points.
		RunUntil(() => Label(HUD + "Anchor - TopLeft/lbl_Scorepoints") != "0", 240);

		Collect(EPowerCategory.Specials, 4, 1);
		Tap(new Vector3(400, 200, 0));
		// Special 4 followed by a tap must bring a LordPowerup within 300 frames.
		RunUntil(() => Object.FindObjectOfType<LordPowerup>() != null, 300);
		Engine.Frames(120);
		Assert.Empty(Debug.s_errors);
	}
}
