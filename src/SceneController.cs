using UnityEngine;

/// <summary>
/// Tracks the current scene and a loading flag. Callers must report OnLoadComplete to clear the
/// flag.
/// </summary>
public class SceneController
{
	
	public SceneID m_currentSceneID;
	private bool		m_isLoading;

	public SceneController ()
	{
		m_currentSceneID = SceneID.SCENE_MENU;
		m_isLoading = false;
	}
	
	/// <summary>
	/// Gets the current scene I.
	/// </summary>
	/// <returns>The current scene I.</returns>
	public SceneID GetCurrentSceneID ()
	{
		return m_currentSceneID;	
	}
	
	/// <summary>
	/// Switchs scene.
	/// </summary>
	/// <param name="sceneId">Scene identifier.</param>
	public void SwitchScene (SceneID sceneId)
	{
		
		// A request for the scene already current is ignored.
		if (m_currentSceneID == sceneId) {
			return;
		}
		
		m_isLoading = true;
		// The SceneID value is used directly as the build index.
		Application.LoadLevel ((int)sceneId);
	}
	
	/// <summary>
	/// Reloads the current scene.
	/// </summary>
	public void ReloadCurrentScene ()
	{
		m_isLoading = true;
		// Does not load anything itself. Clearing the ID only lets a later SwitchScene to the same
		// scene go through.
		m_currentSceneID = SceneID.SCENE_NONE;
	}

	public void OnLoadComplete (SceneID sceneId)
	{
		m_isLoading = false;
		m_currentSceneID = sceneId;
	}
	
	/// <summary>
	/// Getters the is loading.
	/// </summary>
	/// <returns><c>true</c>, if is loading was getered, <c>false</c> otherwise.</returns>
	public bool getIsLoading ()
	{
		return m_isLoading;	
	}

	/// <summary>
	/// Destroy this instance.
	/// </summary>
	public void Destroy ()
	{
	}
}
