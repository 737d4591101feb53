using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level's jobs, from the menu's play button on, as the player starts them.</summary>
public class LevelTests
{
	const string HUD = "Camera/Anchor/HUDPanel/";

	static Transform Hud(string path) { return GameObject.FindWithTag("GameHud").transform.Find(path); }

	static string Label(string path) { return Hud(path).GetComponent<UILabel>().text; }

	static GameObject Hero { get { return GameObject.Find("Player"); } }

	/// <summary>
	/// Starts Fionna's level. Her body prefab is a collidable 200-pixel sprite, as the prefab file
	/// would hold it.
	/// </summary>
	static void StartLevel()
	{
		Launch.Game();
		GameObject body = Resources.Load<GameObject>("Prefabs/Player/FionnaBody");
		body.transform.localScale = new Vector3(200, 200, 1);
		body.AddComponent<OTAnimatingSprite>().collidable = true;
		Assert.True(Engine.Click("OnClickPlay"));
		Engine.Frames(1);
		Assert.True(Engine.Click("OnClickStoryPlay"));
		Engine.Frames(2);
	}

	/// <summary>Waits for an enemy close to the hero and makes it a collidable 200-pixel sprite.</summary>
	static OTObject EnemyNearHero()
	{
		GameObject root = GameObject.Find("RootObject");
		for (int frame = 0; frame < 600; frame++)
		{
			OTObject near = root.GetComponentsInChildren<OTObject>().FirstOrDefault(o => o.layer == LayerMask.NameToLayer("Enemies")
				&& Vector3.Distance(o.transform.position, Hero.transform.position) < 250);
			if (near != null)
			{
				near.transform.localScale = new Vector3(200, 200, 1);
				near.collidable = true;
				return near;
			}
			Engine.Frames(1);
		}
		throw new Xunit.Sdk.XunitException("no enemy came near the hero");
	}

	static void Tap(Vector3 world)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint(world);
		Engine.Touch(screen.x, screen.y);
	}

	[Fact]
	public void Playing_starts_the_level_with_the_hud_the_hero_on_the_ride_and_enemy_waves()
	{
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

		Engine.Frames(60);
		Assert.NotEmpty(EnemyManager.Instance.m_pszEnemyList);
		Assert.True(GameObject.Find("RootObject").transform.childCount > 0);
		Assert.Empty(Debug.s_errors);
	}

	[Fact]
	public void A_tap_attacks_the_enemy_it_hits_which_scores_points_and_gems_after_the_attack()
	{
		if (Launch.Elsewhere(this)) return;
		StartLevel();

		OTObject target = EnemyNearHero();
		Enemy enemy = EnemyManager.Instance.m_pszEnemyList.Single(e => e.m_ptrGameObject == target.gameObject);
		int health = enemy.Health;
		Tap(target.transform.position);
		Engine.Frames(5);
		Assert.True(enemy.Health < health);
		Assert.Equal("0", Label(HUD + "Anchor - TopLeft/lbl_Scorepoints"));
		Engine.Frames(60);
		Assert.Equal("100", Label(HUD + "Anchor - TopLeft/lbl_Scorepoints"));
		Assert.Equal("2", Label(HUD + "Anchor - Top/lbl_Gems"));
		Assert.Empty(Debug.s_errors);
	}

	[Fact]
	public void A_tap_that_hits_nothing_costs_ten_energy()
	{
		if (Launch.Elsewhere(this)) return;
		StartLevel();

		Tap(new Vector3(500, 300, 0));
		Engine.Frames(120);
		Assert.Equal(90, Global.PlayerEnergy);
		Assert.Equal("0", Label(HUD + "Anchor - TopLeft/lbl_Scorepoints"));
		Assert.Equal(0.9f, Hud(HUD + "Anchor - TopRight/Panel/tex_energyBG/tex_energyFill").GetComponent<UISprite>().fillAmount, 1);
	}
}
