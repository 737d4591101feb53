using UnityEngine;

/// <summary>
/// Plays each sound on a new object of its own, so callers can tag, mute, stop or destroy it.
/// </summary>
public class SoundManager
{
	#region Private Variables
	private static SoundManager m_ptrInstance;
	#endregion

	#region Public Functions
	public static SoundManager SharedInstance
	{
		get
		{
			if (m_ptrInstance == null)
			{
				m_ptrInstance = new SoundManager();
			}
			return m_ptrInstance;
		}
	}

	/// <summary>
	/// Loads the clip from Resources (path such as "Audio/zloop") and plays it, muted while the
	/// sound setting is off. Sounds go on across scene loads (the menu stops the music it no
	/// longer wants); a clip that does not loop goes away once it has played.
	/// </summary>
	public AudioSource PlayClip(string path, float volume, bool loop)
	{
		GameObject soundObject = new GameObject(path);
		Object.DontDestroyOnLoad(soundObject);
		AudioSource source = soundObject.AddComponent<AudioSource>();
		source.clip = Resources.Load(path) as AudioClip;
		source.volume = volume;
		source.loop = loop;
		source.mute = !Main.g_bSoundOn;
		source.Play();

		if (!loop)
		{
			Object.Destroy(soundObject, source.clip.length);
		}
		return source;
	}
	#endregion
}
