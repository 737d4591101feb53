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
			new Engine.SceneRoot("UI", null, typeof(UIControllerMenu), typeof(PlayHaven.PlayHavenContentRequester)),
			new Engine.SceneRoot("Main Camera", "MainCamera", typeof(Camera)),
		};
		Engine.Scenes[GAME] = new[]
		{
			new Engine.SceneRoot("GameHud", "GameHud"),
			new Engine.SceneRoot("Main Camera", "MainCamera", typeof(Camera), typeof(FFConstants)),
			new Engine.SceneRoot("RootObject", null),
			new Engine.SceneRoot("Powerup_Frozen_Top", null, typeof(SpriteRenderer)),
			new Engine.SceneRoot("Powerup_Frozen_Bottom", null, typeof(SpriteRenderer)),
			new Engine.SceneRoot("Powerup_Freeze_Fade", null, typeof(SpriteRenderer)),
			new Engine.SceneRoot("InGameUI", null, typeof(InGameUIControllerMenu)),
		};
		Engine.Prefabs["Prefabs/Common/MainDriver"] = new[] { typeof(Main) };
	}
}
