using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the game's tween animations. Main updates it once a frame while the game is not paused.
/// </summary>
public static class AnimationManager
{
	#region Private Variables
	private class PlayingAnim
	{
		public MoveTo m_ptrAnim;
		public IAnimationDelegate m_ptrDelegate;
		public string m_strAnimId;
	}

	private static List<PlayingAnim> m_pszPlaying = new List<PlayingAnim>();
	#endregion

	#region Public Functions
	/// <summary>
	/// speed is in world units a second (20 * 60 is Const.LEE_IN_SPEED); easing is an EasingType.
	/// </summary>
	public static MoveTo MoveTo(GameObject obj, Vector3 target, float speed, int easing)
	{
		return new MoveTo(obj, target, speed, (EasingType)easing);
	}

	/// <summary>
	/// mode is an AnimationMode (the moves are all linear); on arrival the delegate gets AnimCallback(animId, Complete).
	/// </summary>
	public static void Play(MoveTo anim, IAnimationDelegate animDelegate, int mode, string animId)
	{
		PlayingAnim playing = new PlayingAnim();
		playing.m_ptrAnim = anim;
		playing.m_ptrDelegate = animDelegate;
		playing.m_strAnimId = animId;
		m_pszPlaying.Add(playing);
	}

	public static void Update()
	{
		foreach (PlayingAnim playing in m_pszPlaying.ToArray())
		{
			if (playing.m_ptrAnim.m_ptrObject == null)
			{
				m_pszPlaying.Remove(playing);
				continue;
			}

			if (playing.m_ptrAnim.Update(Time.deltaTime))
			{
				m_pszPlaying.Remove(playing);
				playing.m_ptrDelegate.AnimCallback(playing.m_strAnimId, AnimState.Complete);
			}
		}
	}

	/// <summary>
	/// Stops every animation of the object; each delegate hears that it was interrupted.
	/// </summary>
	public static void RemoveAllAnims(GameObject obj)
	{
		foreach (PlayingAnim playing in m_pszPlaying.ToArray())
		{
			if (playing.m_ptrAnim.m_ptrObject == obj)
			{
				m_pszPlaying.Remove(playing);
				playing.m_ptrDelegate.AnimCallback(playing.m_strAnimId, AnimState.Interrupted);
			}
		}
	}
	#endregion
}
