// Stand-in for the Unity engine (not the engine): components, scripts and their life cycle, and the
// transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public override string name
		{
			get { return m_gameObject == null ? base.name : m_gameObject.name; }
			set { if (m_gameObject == null) { base.name = value; } else { m_gameObject.name = value; } }
		}
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_gameObject.GetComponentsInChildren<T>(); }

		internal virtual void Activated() { }
		internal virtual void Deactivated() { }
		internal virtual void ResetLifecycle(GameObject owner) { m_gameObject = owner; }

		internal override void DestroyNow()
		{
			if (m_destroyed)
			{
				return;
			}
			Deactivated();
			if (m_gameObject != null)
			{
				m_gameObject.m_components.Remove(this);
			}
			base.DestroyNow();
		}
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
				{
					return;
				}
				m_enabled = value;
				if (m_gameObject != null && m_gameObject.activeInHierarchy)
				{
					if (value) { Activated(); } else { Deactivated(); }
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		bool m_awoken;
		internal bool m_live;
		internal bool m_started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			Runtime.s_coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Runtime.Method(GetType(), methodName, 0).Invoke(this, null));
		}

		public void Invoke(string methodName, float time)
		{
			Runtime.s_invokes.Add(new Runtime.Call(this, methodName, Time.time + time));
		}

		internal override void Activated()
		{
			if (!m_awoken)
			{
				m_awoken = true;
				Runtime.Send(this, "Awake");
			}
			if (enabled && !m_live && !m_destroyed)
			{
				m_live = true;
				Runtime.Send(this, "OnEnable");
			}
		}

		internal override void Deactivated()
		{
			if (m_live)
			{
				m_live = false;
				Runtime.Send(this, "OnDisable");
			}
		}

		internal override void ResetLifecycle(GameObject owner)
		{
			base.ResetLifecycle(owner);
			m_awoken = false;
			m_live = false;
			m_started = false;
		}

		internal override void DestroyNow()
		{
			bool awoken = m_awoken && !m_destroyed;
			base.DestroyNow();
			if (awoken)
			{
				Runtime.Send(this, "OnDestroy");
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> m_children = new List<Transform>();
		Transform m_parent;
		Vector3 m_localPosition;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = new Vector3(1, 1, 1);

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public int childCount { get { return m_children.Count; } }
		internal Transform parentRaw { get { return m_parent; } }
		internal Transform root { get { return m_parent == null ? this : m_parent.root; } }

		/// <summary>An object linked from the inspector sits somewhere in its scene: a blank parent stands for it.</summary>
		public Transform parent
		{
			get
			{
				if (m_parent == null && m_gameObject.m_kind == GameObject.Kind.Linked && !m_destroyed)
				{
					SetParentRaw(new GameObject(name + " parent", GameObject.Kind.Linked).transform);
				}
				return m_parent;
			}
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				SetParentRaw(value);
				position = worldPosition;
				rotation = worldRotation;
				m_localScale = m_parent == null ? worldScale : Vector3.Divide(worldScale, m_parent.lossyScale);
			}
		}

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : Quaternion.Mul(m_parent.rotation, m_localRotation); }
			set { m_localRotation = m_parent == null ? value : Quaternion.Mul(m_parent.rotation.inverse, value); }
		}

		internal Vector3 lossyScale
		{
			get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
		}

		internal void SetParentRaw(Transform value)
		{
			if (m_parent != null)
			{
				m_parent.m_children.Remove(this);
			}
			m_parent = value;
			if (value != null)
			{
				value.m_children.Add(this);
			}
		}

		internal void CopyLocal(Transform other)
		{
			m_localPosition = other.m_localPosition;
			m_localRotation = other.m_localRotation;
			m_localScale = other.m_localScale;
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			return this.position + Quaternion.Rotate(rotation, Vector3.Scale(lossyScale, position));
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			return Vector3.Divide(Quaternion.Rotate(rotation.inverse, Vector3.Sub(position, this.position)), lossyScale);
		}

		/// <summary>Follows an "a/b" path; on a placeholder a missing step is a blank child.</summary>
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string step in name.Split('/'))
			{
				Transform next = current.m_children.FirstOrDefault(c => c.name == step);
				// A missing step makes a blank child on any object that is not Plain, linked ones
				// too, where Unity's Find returns null; only Plain objects return null as Unity
				// does.
				if (next == null && current.m_gameObject.m_kind != GameObject.Kind.Plain)
				{
					next = new GameObject(step, GameObject.Kind.Placeholder).transform;
					next.SetParentRaw(current);
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return m_children.ToList().GetEnumerator(); }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation) { position = position + Quaternion.Rotate(rotation, translation); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { m_localRotation = Quaternion.Mul(m_localRotation, Quaternion.Euler(xAngle, yAngle, zAngle)); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			float length = axis.magnitude;
			Quaternion turn = Quaternion.Axis(angle, axis.x / length, axis.y / length, axis.z / length);
			position = point + Quaternion.Rotate(turn, Vector3.Sub(position, point));
			rotation = Quaternion.Mul(turn, rotation);
		}
	}
}
