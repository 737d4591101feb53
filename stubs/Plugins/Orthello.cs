// Stand-in for the Orthello 2D sprite plug-in (not Orthello): sprites on the transform, drawn nowhere,
// and the collision between collidable sprites, checked once a frame through their box colliders in the
// plane of the screen.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public delegate void ObjectDelegate(OTObject owner);

public class OTObject : MonoBehaviour
{
	static float s_lastCollision = -1f;
	static readonly HashSet<string> s_touching = new HashSet<string>();

	OTObject m_collisionObject;
	bool m_collidable;
	float m_rotation;

	public ObjectDelegate onCollision;
	public ObjectDelegate onEnter;
	public ObjectDelegate onExit;

	public int depth { get; set; }
	/// <summary>A collidable sprite collides through its box collider, which it is given if it has none.</summary>
	public bool collidable
	{
		get { return m_collidable; }
		set
		{
			m_collidable = value;
			if (value && GetComponent<BoxCollider>() == null)
			{
				gameObject.AddComponent<BoxCollider>();
			}
		}
	}
	public OTObject collisionObject { get { return m_collisionObject; } }
	public int layer { get { return gameObject.layer; } set { gameObject.layer = value; } }
	public new string name { get { return gameObject.name; } set { gameObject.name = value; } }

	public Vector2 position
	{
		get { return transform.position; }
		set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
	}

	public Vector2 size
	{
		get { return transform.localScale; }
		set { transform.localScale = new Vector3(value.x, value.y, transform.localScale.z); }
	}

	/// <summary>Degrees about the z axis.</summary>
	public float rotation
	{
		get { return m_rotation; }
		set { m_rotation = value; transform.localRotation = Quaternion.Euler(0, 0, value); }
	}

	public void RotateTowards(Vector2 worldPoint)
	{
		Vector2 delta = worldPoint - position;
		rotation = Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg;
	}

	/// <summary>The first sprite updated in a frame checks every pair.</summary>
	void LateUpdate()
	{
		if (s_lastCollision == Time.time)
		{
			return;
		}
		s_lastCollision = Time.time;
		List<OTObject> sprites = FindObjectsOfType<OTObject>().Where(o => o.m_collidable && o.GetComponent<BoxCollider>().enabled).ToList();
		HashSet<string> now = new HashSet<string>();
		for (int i = 0; i < sprites.Count; i++)
		{
			for (int j = i + 1; j < sprites.Count; j++)
			{
				if (!sprites[i].Overlaps(sprites[j]))
				{
					continue;
				}
				string key = sprites[i].GetInstanceID() + ":" + sprites[j].GetInstanceID();
				now.Add(key);
				bool entered = !s_touching.Contains(key);
				sprites[i].Hit(sprites[j], entered);
				sprites[j].Hit(sprites[i], entered);
			}
		}
		foreach (string key in s_touching.Where(k => !now.Contains(k)))
		{
			string[] ids = key.Split(':');
			OTObject first = sprites.FirstOrDefault(o => o.GetInstanceID().ToString() == ids[0]);
			OTObject second = sprites.FirstOrDefault(o => o.GetInstanceID().ToString() == ids[1]);
			if (first != null && second != null)
			{
				first.Left(second);
				second.Left(first);
			}
		}
		s_touching.Clear();
		s_touching.UnionWith(now);
	}

	bool Overlaps(OTObject other)
	{
		Vector3 aMin, aMax, bMin, bMax;
		GetComponent<BoxCollider>().Bounds(out aMin, out aMax);
		other.GetComponent<BoxCollider>().Bounds(out bMin, out bMax);
		return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y;
	}

	void Hit(OTObject other, bool entered)
	{
		if (this == null || other == null || !m_collidable)
		{
			return;
		}
		m_collisionObject = other;
		if (entered && onEnter != null)
		{
			onEnter(this);
		}
		if (onCollision != null)
		{
			onCollision(this);
		}
	}

	void Left(OTObject other)
	{
		m_collisionObject = other;
		if (onExit != null)
		{
			onExit(this);
		}
	}
}

public class OTSprite : OTObject
{
	public string _frameName;

	public Texture image { get; set; }
	public int frameIndex { get; set; }
	public string frameName { get { return _frameName; } set { _frameName = value; } }
}

public class OTAnimatingSprite : OTSprite
{
	bool m_playing;

	public float _speed = 1f;

	public bool isPlaying { get { return m_playing; } }

	/// <summary>
	/// Play only sets the flag in this stub, so frameIndex and frameName never advance, whereas
	/// Orthello's animating sprite steps through its animation's frames while it plays.
	/// </summary>
	public void Play() { m_playing = true; }
	public void Stop() { m_playing = false; }
	public void Pauze() { m_playing = false; }
}

public class OTFilledSprite : OTSprite
{
	public Vector2 scrollSpeed { get; set; }
}
