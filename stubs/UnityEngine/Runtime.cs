// Stand-in for the Unity engine (not the engine): the frame loop that calls the scripts' messages, runs
// coroutines, invokes, animation events, destruction, contacts and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal class Call
		{
			internal MonoBehaviour m_target;
			internal string m_method;
			internal float m_time;

			internal Call(MonoBehaviour target, string method, float time) { m_target = target; m_method = method; m_time = time; }
		}

		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<float, Object>> s_pendingDestroy = new List<KeyValuePair<float, Object>>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static readonly List<Call> s_invokes = new List<Call>();
		internal static readonly HashSet<string> s_contacts = new HashSet<string>();
		internal static int s_pendingLevel = -1;
		internal static AsyncOperation s_pendingAsync;
		internal static bool s_quit;
		internal static bool s_building;

		internal static MethodInfo Method(Type type, string name, int arguments)
		{
			for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
				if (method != null)
				{
					return method;
				}
			}
			return null;
		}

		/// <summary>Calls a message on a script if it has it; an exception is printed and play goes on, as in the engine.</summary>
		internal static bool Send(MonoBehaviour target, string message, params object[] arguments)
		{
			MethodInfo method = Method(target.GetType(), message, arguments.Length);
			if (method == null)
			{
				return false;
			}
			try
			{
				object result = method.Invoke(target, arguments);
				if (result is IEnumerator)
				{
					target.StartCoroutine((IEnumerator)result);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(target.GetType().Name + "." + message + ": " + e.InnerException);
			}
			return true;
		}

		internal static IEnumerable<MonoBehaviour> Live()
		{
			return s_objects.ToList().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.m_components.OfType<MonoBehaviour>().ToList())
				.Where(b => b.m_live && !b.m_destroyed && b.gameObject.activeInHierarchy);
		}

		internal static void Broadcast(string message, params object[] arguments)
		{
			foreach (MonoBehaviour behaviour in Live())
			{
				Send(behaviour, message, arguments);
			}
		}

		internal static void Frame()
		{
			foreach (MonoBehaviour behaviour in Live().Where(b => !b.m_started))
			{
				behaviour.m_started = true;
				Send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in Live().Where(b => b.m_started))
			{
				Send(behaviour, "Update");
			}
			foreach (Coroutine coroutine in s_coroutines.ToList())
			{
				coroutine.Step();
			}
			foreach (Call call in s_invokes.Where(c => c.m_time <= Time.time).ToList())
			{
				s_invokes.Remove(call);
				if (call.m_target != null && call.m_target.m_live)
				{
					Send(call.m_target, call.m_method);
				}
			}
			foreach (Animator animator in s_objects.SelectMany(g => g.m_components.OfType<Animator>()).ToList())
			{
				animator.Advance();
			}
			Contacts();
			foreach (MonoBehaviour behaviour in Live().Where(b => b.m_started))
			{
				Send(behaviour, "LateUpdate");
			}
			GUI.s_labels.Clear();
			GUI.s_textures.Clear();
			foreach (MonoBehaviour behaviour in Live().Where(b => b.m_started))
			{
				Send(behaviour, "OnGUI");
			}
			foreach (KeyValuePair<float, Object> pending in s_pendingDestroy.Where(p => p.Key <= Time.time).ToList())
			{
				s_pendingDestroy.Remove(pending);
				pending.Value.DestroyNow();
			}
			if (s_pendingAsync != null)
			{
				s_pendingAsync.Advance();
			}
			if (s_pendingLevel >= 0)
			{
				int level = s_pendingLevel;
				s_pendingLevel = -1;
				LoadNow(level);
			}
			Time.Advance();
			Input.EndFrame();
		}

		/// <summary>Box colliders that come to overlap send OnTriggerEnter and OnCollisionEnter to both sides.</summary>
		static void Contacts()
		{
			// Only box colliders are tested, and a message goes out only when a pair starts to
			// overlap; nothing is sent while a pair stays overlapped or when it parts, unlike
			// Unity, which also sends Stay and Exit messages.
			List<BoxCollider> boxes = s_objects.Where(g => g.activeInHierarchy).SelectMany(g => g.m_components.OfType<BoxCollider>()).Where(b => b.enabled).ToList();
			HashSet<string> now = new HashSet<string>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					if (boxes[i].gameObject == boxes[j].gameObject || !boxes[i].Overlaps(boxes[j]))
					{
						continue;
					}
					string key = boxes[i].GetInstanceID() + ":" + boxes[j].GetInstanceID();
					now.Add(key);
					if (!s_contacts.Contains(key))
					{
						Touch(boxes[i], boxes[j]);
						Touch(boxes[j], boxes[i]);
					}
				}
			}
			s_contacts.Clear();
			s_contacts.UnionWith(now);
		}

		static void Touch(BoxCollider self, BoxCollider other)
		{
			foreach (MonoBehaviour behaviour in self.gameObject.m_components.OfType<MonoBehaviour>().Where(b => b.m_live).ToList())
			{
				// Both OnTriggerEnter and OnCollisionEnter go to every live script on the object,
				// unlike Unity, which sends the trigger message only when one collider is a
				// trigger and the collision message only when neither is.
				Send(behaviour, "OnTriggerEnter", other);
				Send(behaviour, "OnCollisionEnter", new Collision(other.gameObject));
			}
		}

		/// <summary>Drops every root not kept across loads, builds the scene's roots, wakes them, then tells the scripts.</summary>
		internal static void LoadNow(int level)
		{
			foreach (GameObject root in s_objects.Where(g => g.transform.parentRaw == null && !g.m_keepOnLoad).ToList())
			{
				root.DestroyNow();
			}
			s_pendingDestroy.RemoveAll(p => p.Value.m_destroyed);
			s_coroutines.RemoveAll(c => c.m_owner.m_destroyed);
			int first = s_objects.Count;
			Engine.SceneRoot[] table;
			if (Engine.Scenes.TryGetValue(level, out table))
			{
				foreach (Engine.SceneRoot entry in table)
				{
					GameObject root = new GameObject(entry.Name, GameObject.Kind.Placeholder);
					root.tag = entry.Tag ?? "Untagged";
					s_building = true;
					foreach (Type script in entry.Scripts)
					{
						root.AddComponent(script);
					}
					if (entry.Setup != null)
					{
						entry.Setup(root);
					}
					s_building = false;
				}
			}
			Application.s_loadedLevel = level;
			// The roots wake, and with them the objects that their scripts link in the inspector.
			foreach (GameObject root in s_objects.Skip(first).Where(g => g.transform.parentRaw == null).ToList())
			{
				root.Activated();
			}
			Broadcast("OnLevelWasLoaded", level);
		}
	}
}
