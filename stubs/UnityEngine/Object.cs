// Stand-in for the Unity engine (not the engine): the base of every engine object, with cloning,
// destruction and look-up over the live objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId = 1;
		readonly int m_id = s_nextId++;
		string m_name;
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public int GetInstanceID() { return m_id; }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = ReferenceEquals(x, null) || x.m_destroyed;
			bool yNull = ReferenceEquals(y, null) || y.m_destroyed;
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return exists != null; }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return m_id; }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = clone is GameObject ? ((GameObject)clone).transform : (clone is Component ? ((Component)clone).transform : null);
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return clone;
		}

		public static Object Instantiate(Object original)
		{
			if (original is Component)
			{
				// Returns the first component of the original's type on the clone, which is not
				// the copy of the original when the object carries two such components, unlike
				// Unity, which returns that copy itself.
				return ((GameObject)Instantiate(((Component)original).gameObject)).GetComponentOfType(original.GetType());
			}
			GameObject source = original as GameObject;
			if (source == null)
			{
				Object copy = original.Clone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = source.CloneHierarchy(null, map);
			root.name = source.name + "(Clone)";
			foreach (Object copy in map.Values.ToList())
			{
				Component component = copy as Component;
				if (component != null && !(component is Transform))
				{
					Object.Remap(component, map);
				}
			}
			root.Activated();
			return root;
		}

		internal Object Clone()
		{
			// A shallow copy: arrays, lists and other plain references stay shared with the
			// original, unlike Unity's Instantiate, which copies only serialized fields and gives
			// the clone its own arrays and lists.
			Object copy = (Object)MemberwiseClone();
			typeof(Object).GetField("m_id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, s_nextId++);
			return copy;
		}

		/// <summary>Points the clone's references into the copied hierarchy, as the engine does.</summary>
		static void Remap(Component component, Dictionary<Object, Object> map)
		{
			for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Object value = field.GetValue(component) as Object;
					Object mapped;
					if (!ReferenceEquals(value, null) && map.TryGetValue(value, out mapped))
					{
						field.SetValue(component, mapped);
					}
				}
			}
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		/// <summary>Destroys at the end of this frame, or t seconds from now.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (obj == null)
			{
				return;
			}
			Runtime.s_pendingDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}

		internal virtual void DestroyNow()
		{
			m_destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null)
			{
				go.transform.root.gameObject.m_keepOnLoad = true;
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Runtime.s_objects.ToList())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				found.AddRange(go.m_components.Where(c => type.IsInstanceOfType(c)));
			}
			// The array is of the type asked for, as the engine's is, so callers may cast it.
			Object[] typed = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(typed);
			return typed;
		}
	}
}
