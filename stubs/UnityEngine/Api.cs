// Stand-in for the Unity engine (not the engine): time, input, screen, application, preferences,
// resources, physics queries, logging and the device's Java side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float s_timeScale = 1f;

		public static float time { get; private set; }
		/// <summary>
		/// Each frame lasts a fixed sixtieth of a second times timeScale, unlike Unity, which
		/// measures the real frame; at timeScale 0.5 a frame counts as 1/120 s, and Advance adds
		/// that to time.
		/// </summary>
		public static float deltaTime { get { return s_timeScale / 60f; } }
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = value; } }

		internal static void Advance() { time += deltaTime; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum TextAnchor { UpperLeft }

	public struct Touch
	{
		internal TouchPhase m_phase;
		internal Vector2 m_position;
		internal int m_tapCount;

		public int tapCount { get { return m_tapCount; } }
		public TouchPhase phase { get { return m_phase; } }
		public Vector2 position { get { return m_position; } }
	}

	public static class Input
	{
		static readonly List<Touch> s_touches = new List<Touch>();
		internal static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
		static float s_lastTapTime = -10f;
		static int s_lastTapCount;

		public static int touchCount { get { return s_touches.Count; } }
		public static Touch GetTouch(int index) { return s_touches[index]; }
		public static Vector3 mousePosition { get; private set; }
		public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }
		public static DeviceOrientation deviceOrientation { get; internal set; }

		/// <summary>Sets the one finger; a touch that begins soon after the last one ended counts as its next tap.</summary>
		internal static void SetTouch(TouchPhase phase, Vector2 position)
		{
			Touch touch = new Touch { m_phase = phase, m_position = position, m_tapCount = 1 };
			if (phase == TouchPhase.Began)
			{
				s_lastTapCount = Time.time - s_lastTapTime <= 0.3f ? s_lastTapCount + 1 : 1;
			}
			touch.m_tapCount = s_lastTapCount;
			if (phase == TouchPhase.Ended)
			{
				s_lastTapTime = Time.time;
			}
			s_touches.Clear();
			s_touches.Add(touch);
			mousePosition = position;
		}

		internal static void ClearTouches() { s_touches.Clear(); }

		internal static void EndFrame()
		{
			s_keysDown.Clear();
			for (int i = 0; i < s_touches.Count; i++)
			{
				Touch touch = s_touches[i];
				touch.m_phase = touch.m_phase == TouchPhase.Ended ? TouchPhase.Ended : TouchPhase.Stationary;
				s_touches[i] = touch;
			}
			s_touches.RemoveAll(t => t.m_phase == TouchPhase.Ended);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 1280 by 720 pixels in this stub, unlike Unity, which reports the
		/// device's display.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static ScreenOrientation orientation { get; set; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		internal readonly int m_level;
		internal bool m_done;

		internal AsyncOperation(int level) { m_level = level; }

		public float progress { get; private set; }
		internal bool isDone { get { return m_done; } }

		/// <summary>A level loads over ten frames.</summary>
		internal void Advance()
		{
			progress = Math.Min(0.9f, progress + 0.1f);
			if (progress >= 0.9f)
			{
				Runtime.s_pendingAsync = null;
				Runtime.LoadNow(m_level);
				progress = 1f;
				m_done = true;
			}
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		object m_wait;
		float m_waitUntil;
		internal bool m_done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_owner = owner; m_stack.Push(routine); }

		/// <summary>Resumes the routine once what it waits for is over; it ends with its object.</summary>
		internal void Step()
		{
			if (m_owner.m_destroyed || !m_owner.gameObject.activeInHierarchy)
			{
				Finish();
				return;
			}
			if ((m_wait is WaitForSeconds && Time.time < m_waitUntil)
				|| (m_wait is AsyncOperation && !((AsyncOperation)m_wait).isDone)
				|| (m_wait is Coroutine && !((Coroutine)m_wait).m_done))
			{
				return;
			}
			m_wait = null;
			while (m_stack.Count > 0)
			{
				IEnumerator routine = m_stack.Peek();
				bool more;
				try
				{
					more = routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(m_owner.GetType().Name + " coroutine: " + e);
					Finish();
					return;
				}
				if (!more)
				{
					m_stack.Pop();
					continue;
				}
				if (routine.Current is IEnumerator)
				{
					m_stack.Push((IEnumerator)routine.Current);
					continue;
				}
				m_wait = routine.Current;
				if (m_wait is WaitForSeconds)
				{
					m_waitUntil = Time.time + ((WaitForSeconds)m_wait).m_seconds;
				}
				return;
			}
			Finish();
		}

		void Finish()
		{
			m_done = true;
			Runtime.s_coroutines.Remove(this);
		}
	}

	public static class Application
	{
		internal static int s_loadedLevel;
		internal static readonly List<string> s_openedUrls = new List<string>();

		public static int loadedLevel { get { return s_loadedLevel; } }
		public static int targetFrameRate { get; set; }

		public static NetworkReachability internetReachability
		{
			get { return Engine.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		/// <summary>The load happens at the end of the frame.</summary>
		public static void LoadLevel(int index) { Runtime.s_pendingLevel = index; }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			Runtime.s_pendingAsync = new AsyncOperation(index);
			return Runtime.s_pendingAsync;
		}

		public static void OpenURL(string url)
		{
			s_openedUrls.Add(url);
			Debug.Log("OpenURL " + url);
		}

		/// <summary>The preferences are written as the game quits, as the engine does.</summary>
		public static void Quit()
		{
			Runtime.Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
			Runtime.s_quit = true;
			Debug.Log("Quit");
		}
	}

	/// <summary>Preferences as a device keeps them: Save writes the file that the next start reads.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object value; return s_values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue; }
		public static string GetString(string key) { object value; return s_values.TryGetValue(key, out value) && value is string ? (string)value : ""; }
		public static void SetInt(string key, int value) { s_values[key] = value; }
		public static void SetString(string key, string value) { s_values[key] = value; }

		public static void Save()
		{
			File.WriteAllLines(Engine.PrefsPath, s_values.OrderBy(p => p.Key, StringComparer.Ordinal)
				.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
		}

		internal static void Load()
		{
			s_values.Clear();
			if (!File.Exists(Engine.PrefsPath))
			{
				return;
			}
			foreach (string[] parts in File.ReadAllLines(Engine.PrefsPath).Select(l => l.Split('\t')).Where(p => p.Length == 3))
			{
				s_values[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2]) : parts[2];
			}
		}
	}

	/// <summary>Art, sound and prefabs are not written: each load gives a blank of the kind asked for.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path)
		{
			Type kind = path.Contains("Textures/") ? typeof(Texture2D) : (path.StartsWith("Audio/") ? typeof(AudioClip) : typeof(GameObject));
			return Load(path, kind);
		}

		/// <summary>A path is relative to a Resources folder: one that begins with a slash finds nothing.</summary>
		static Object Load(string path, Type kind)
		{
			Object asset;
			if (path.StartsWith("/"))
			{
				return null;
			}
			if (s_loaded.TryGetValue(path, out asset))
			{
				return asset;
			}
			// A path with no asset behind it still gives a blank in this stub, where Unity's
			// Resources.Load returns null; only a leading slash gives null here.
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (kind == typeof(GameObject))
			{
				GameObject prefab = new GameObject(name, GameObject.Kind.Placeholder);
				prefab.m_asset = true;
				Runtime.s_objects.Remove(prefab);
				Type[] scripts;
				if (Engine.Prefabs.TryGetValue(path, out scripts))
				{
					foreach (Type script in scripts)
					{
						prefab.AddComponent(script);
					}
				}
				Action<GameObject> content;
				if (Engine.PrefabContent.TryGetValue(path, out content))
				{
					content(prefab);
				}
				asset = prefab;
			}
			else
			{
				asset = (Object)Activator.CreateInstance(kind, true);
				asset.name = name;
			}
			s_loaded[path] = asset;
			return asset;
		}
	}

	public struct Ray
	{
		internal Vector3 m_origin;
		internal Vector3 m_direction;

		internal Ray(Vector3 origin, Vector3 direction) { m_origin = origin; m_direction = direction; }
	}

	public struct RaycastHit
	{
		internal Transform m_transform;
		internal float m_distance;

		public Transform transform { get { return m_transform; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.m_origin, ray.m_direction, out hitInfo, float.PositiveInfinity); }

		/// <summary>The nearest enabled box collider on the ray.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			// Only enabled BoxCollider components on active objects are tested and layers are not
			// looked at, unlike Unity, which tests colliders of every shape and whose default mask
			// leaves out the Ignore Raycast layer.
			foreach (BoxCollider box in Runtime.s_objects.Where(g => g.activeInHierarchy).SelectMany(g => g.m_components.OfType<BoxCollider>()).Where(b => b.enabled).ToList())
			{
				float along;
				if (box.Hit(origin, direction, out along) && along <= distance && (!hit || along < hitInfo.m_distance))
				{
					hit = true;
					hitInfo.m_transform = box.transform;
					hitInfo.m_distance = along;
				}
			}
			return hit;
		}
	}

	public static class LayerMask
	{
		static readonly string[] s_names = { "Enemies", "Ride", "Player", "Shield", "Knife", "Missile", "FireBall", "Vampire", "Crystal", "Demon", "Root", "Golden", "LordPower" };

		/// <summary>The project's layers follow the engine's eight built-in ones.</summary>
		public static int NameToLayer(string layerName)
		{
			int index = Array.IndexOf(s_names, layerName);
			return index < 0 ? -1 : 8 + index;
		}
	}

	public static class Debug
	{
		internal static readonly List<string> s_errors = new List<string>();
		internal static bool s_quiet;

		public static void Log(object message)
		{
			if (!s_quiet)
			{
				Console.WriteLine(message);
			}
		}

		public static void LogError(object message)
		{
			s_errors.Add(message.ToString());
			Log("error: " + message);
		}
	}

	public static class WWW
	{
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }
	}

	public class Collision
	{
		readonly GameObject m_gameObject;

		internal Collision(GameObject gameObject) { m_gameObject = gameObject; }

		public GameObject gameObject { get { return m_gameObject; } }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	/// <summary>Stand-in for the device's Java side: it prints each call and keeps it.</summary>
	public class AndroidJavaObject
	{
		internal static readonly List<string> s_calls = new List<string>();
		internal readonly string m_className;

		internal AndroidJavaObject(string className) { m_className = className; }

		public void CallStatic(string methodName, params object[] args)
		{
			string call = m_className + "." + methodName + "(" + string.Join(", ", args) + ")";
			s_calls.Add(call);
			Debug.Log("java " + call);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
