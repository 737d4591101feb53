// Stand-in for the Unity engine (not the engine): camera, colliders, renderers, sound and animation
// components and the immediate-mode GUI, which draw nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>An orthographic camera: one world unit is one pixel at the default size.</summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject holder = GameObject.FindWithTag("MainCamera");
				return holder == null ? null : holder.GetComponent<Camera>();
			}
		}

		public float orthographicSize { get; set; }
		public float farClipPlane { get; set; }
		public Rect rect { get; set; }
		public float pixelHeight { get { return Screen.height * rect.height; } }

		public Camera()
		{
			orthographicSize = Screen.height / 2f;
			farClipPlane = 1000f;
			rect = new Rect(0, 0, 1, 1);
		}

		float unitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (position.x - Screen.width / 2f) * unitsPerPixel, eye.y + (position.y - Screen.height / 2f) * unitsPerPixel, eye.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3((position.x - eye.x) / unitsPerPixel + Screen.width / 2f, (position.y - eye.y) / unitsPerPixel + Screen.height / 2f, position.z - eye.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 screen = WorldToScreenPoint(position);
			return new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
		}
	}

	public class Collider : Component
	{
		bool m_enabled = true;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }

		public BoxCollider() { size = new Vector3(1, 1, 1); }

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 middle = transform.TransformPoint(center);
			Vector3 half = Vector3.Scale(size, scale) * 0.5f;
			half = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z));
			min = Vector3.Sub(middle, half);
			max = middle + half;
		}

		internal bool Overlaps(BoxCollider other)
		{
			Vector3 aMin, aMax, bMin, bMax;
			Bounds(out aMin, out aMax);
			other.Bounds(out bMin, out bMax);
			return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y && aMin.z <= bMax.z && bMin.z <= aMax.z;
		}

		/// <summary>Slab test of a ray against the box.</summary>
		internal bool Hit(Vector3 origin, Vector3 direction, out float along)
		{
			Vector3 min, max;
			Bounds(out min, out max);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) { along = 0; return false; }
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			along = Mathf.Max(near, 0);
			return near <= far && far >= 0;
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Sprite : Object { }

	/// <summary>A blank clip: no sound, no length.</summary>
	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}

	public class Material : Object
	{
		public Vector2 mainTextureScale { get; set; }
	}

	public class Renderer : Component
	{
		bool m_enabled = true;
		Material m_material;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public Material material { get { return m_material ?? (m_material = new Material()); } set { m_material = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; }

		public SpriteRenderer() { color = Color.white; }
	}

	/// <summary>Plays nothing out loud; it keeps what it plays and whether it is muted.</summary>
	public class AudioSource : Behaviour
	{
		internal bool m_playing;

		public bool mute { get; set; }
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; }
		internal bool isPlaying { get { return m_playing; } }

		public void Play() { m_playing = true; }
		public void Stop() { m_playing = false; }
	}

	public class Animation : Behaviour
	{
		internal string m_played;

		public bool Play(string animation)
		{
			m_played = animation;
			return true;
		}
	}

	/// <summary>
	/// Plays a clip that was never written: the scene table gives its length and the event at its end.
	/// Once the clip has played for its length in game time, counted from when the animator is enabled
	/// or plays, the event is sent to the scripts beside it, as the engine sends animation events.
	/// </summary>
	public class Animator : Behaviour
	{
		internal string m_played;
		internal float m_length;
		internal string m_endEvent;
		float m_playedFor;
		bool m_ended;

		public void Play(string stateName)
		{
			m_played = stateName;
			Restart();
		}

		internal override void Activated() { Restart(); }

		void Restart()
		{
			m_playedFor = 0f;
			m_ended = false;
		}

		/// <summary>Called once a frame; a clip plays on only while its object is active.</summary>
		internal void Advance()
		{
			if (m_endEvent == null || m_ended || !enabled || !gameObject.activeInHierarchy)
			{
				return;
			}
			m_playedFor += Time.deltaTime;
			if (m_playedFor >= m_length)
			{
				m_ended = true;
				foreach (MonoBehaviour script in gameObject.m_components.OfType<MonoBehaviour>().Where(b => b.m_live).ToList())
				{
					Runtime.Send(script, m_endEvent);
				}
			}
		}
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyle() { normal = new GUIStyleState(); }

		public GUIStyleState normal { get; set; }
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
	}

	/// <summary>Draws nothing; the labels and textures of the last frame are kept.</summary>
	public static class GUI
	{
		internal static readonly List<string> s_labels = new List<string>();
		internal static readonly List<KeyValuePair<Rect, Texture>> s_textures = new List<KeyValuePair<Rect, Texture>>();

		public static void DrawTexture(Rect position, Texture image) { s_textures.Add(new KeyValuePair<Rect, Texture>(position, image)); }

		public static void Label(Rect position, string text, GUIStyle style) { s_labels.Add(text); }
	}
}
