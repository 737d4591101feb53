// Stand-in for the Unity engine (not the engine): a scene object holding components, with activation,
// look-up by name and tag, and blank placeholders for content that the missing scenes would hold.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		/// <summary>Blank stands for scene, prefab or inspector content that was never written.</summary>
		internal enum Kind { Plain, Placeholder, Linked }

		internal readonly List<Component> m_components = new List<Component>();
		internal Kind m_kind;
		internal bool m_keepOnLoad;
		internal bool m_asset;
		bool m_activeSelf = true;
		Transform m_transform;

		public GameObject(string name) : this(name, Kind.Plain) { }

		internal GameObject(string name, Kind kind)
		{
			this.name = name;
			m_kind = kind;
			tag = "Untagged";
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			Runtime.s_objects.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; }
		public int layer { get; set; }
		public bool activeSelf { get { return m_activeSelf; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		internal bool activeInHierarchy
		{
			get { return m_activeSelf && !m_destroyed && !m_asset && (m_transform.parentRaw == null || m_transform.parentRaw.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == m_activeSelf)
			{
				return;
			}
			bool wasActive = activeInHierarchy;
			m_activeSelf = value;
			if (wasActive && !activeInHierarchy)
			{
				Deactivated();
			}
			else if (!wasActive && activeInHierarchy)
			{
				Activated();
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.m_gameObject = this;
			m_components.Add(component);
			// On a placeholder or linked object, adding a component also gives its unset public
			// fields empty arrays and, for fields of an engine or plug-in object type, newly made
			// blank objects, which Unity's AddComponent never creates.
			if (m_kind != Kind.Plain)
			{
				FillInspectorFields(component);
			}
			if (activeInHierarchy && !Runtime.s_building)
			{
				component.Activated();
			}
			return component;
		}

		/// <summary>
		/// Gives each unset public field of an engine or plug-in object type (one from outside the
		/// script's own assembly) a blank, as the inspector would have.
		/// </summary>
		static void FillInspectorFields(Component component)
		{
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type type = field.FieldType;
				if (type.IsArray && field.GetValue(component) == null)
				{
					field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
				}
				if (type.Assembly == component.GetType().Assembly || !typeof(Object).IsAssignableFrom(type) || type.IsAbstract || field.GetValue(component) != null)
				{
					continue;
				}
				Object blank;
				if (type == typeof(GameObject))
				{
					blank = new GameObject(field.Name, Kind.Linked);
				}
				else if (type == typeof(Transform))
				{
					blank = new GameObject(field.Name, Kind.Linked).transform;
				}
				else if (typeof(Component).IsAssignableFrom(type))
				{
					blank = new GameObject(field.Name, Kind.Linked).AddComponent(type);
				}
				else
				{
					blank = (Object)Activator.CreateInstance(type, true);
					blank.name = field.Name;
				}
				field.SetValue(component, blank);
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponentOfType(typeof(T));
		}

		internal Component GetComponentOfType(Type type)
		{
			Component found = m_components.FirstOrDefault(c => type.IsInstanceOfType(c));
			// A placeholder or linked object that lacks a non-abstract component gets one added
			// and returned here, where Unity's GetComponent gives null.
			if (found == null && m_kind != Kind.Plain && !type.IsAbstract && !m_destroyed)
			{
				found = AddComponent(type);
			}
			return found;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponentsInChildren<T>().FirstOrDefault();
			return found ?? (activeInHierarchy ? GetComponent<T>() : null);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			CollectInChildren(found);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found) where T : Component
		{
			if (!activeInHierarchy)
			{
				return;
			}
			found.AddRange(m_components.OfType<T>());
			foreach (Transform child in m_transform.m_children.ToList())
			{
				child.gameObject.CollectInChildren(found);
			}
		}

		public static GameObject Find(string name)
		{
			// Only the name after the last '/' is matched, so the parents named in a path are
			// never checked, unlike Unity, which follows the path down the hierarchy.
			string last = name.Substring(name.LastIndexOf('/') + 1);
			return Runtime.s_objects.FirstOrDefault(g => g.name == last && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that no active object carries gives null here, even one that was never
			// defined, unlike Unity, which throws for an undefined tag.
			return Runtime.s_objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}

		internal void Activated()
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (Component component in m_components.ToList())
			{
				component.Activated();
			}
			foreach (Transform child in m_transform.m_children.ToList())
			{
				child.gameObject.Activated();
			}
		}

		internal void Deactivated()
		{
			foreach (Transform child in m_transform.m_children.ToList())
			{
				if (child.gameObject.m_activeSelf)
				{
					child.gameObject.Deactivated();
				}
			}
			foreach (Component component in m_components.ToList())
			{
				component.Deactivated();
			}
		}

		internal GameObject CloneHierarchy(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name, m_kind == Kind.Plain ? Kind.Plain : Kind.Placeholder);
			copy.tag = tag;
			copy.layer = layer;
			copy.m_activeSelf = m_activeSelf;
			map[this] = copy;
			map[m_transform] = copy.m_transform;
			copy.m_transform.CopyLocal(m_transform);
			copy.m_transform.SetParentRaw(parent);
			foreach (Component component in m_components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)component.Clone();
				clone.ResetLifecycle(copy);
				copy.m_components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in m_transform.m_children.ToList())
			{
				child.gameObject.CloneHierarchy(copy.m_transform, map);
			}
			return copy;
		}

		internal override void DestroyNow()
		{
			if (m_destroyed)
			{
				return;
			}
			foreach (Transform child in m_transform.m_children.ToList())
			{
				child.gameObject.DestroyNow();
			}
			foreach (Component component in m_components.ToList())
			{
				component.DestroyNow();
			}
			m_transform.SetParentRaw(null);
			Runtime.s_objects.Remove(this);
			base.DestroyNow();
		}
	}
}
