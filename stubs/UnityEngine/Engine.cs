// Stand-in for the Unity engine (not the engine): what the start (example/) and the tests use to play
// the engine's part: the scene and prefab table, frames, touches, keys, button presses and the network setting.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>One root of a scene, as the scene file would hold it.</summary>
		public class SceneRoot
		{
			public string Name;
			public string Tag;
			public Type[] Scripts;

			/// <summary>Sets what the scene file holds beyond the scripts, before they wake.</summary>
			public Action<GameObject> Setup;

			public SceneRoot(string name, string tag, params Type[] scripts) { Name = name; Tag = tag; Scripts = scripts; }
		}

		/// <summary>Scene index to its roots.</summary>
		public static readonly Dictionary<int, SceneRoot[]> Scenes = new Dictionary<int, SceneRoot[]>();

		/// <summary>Prefab path under Resources to the scripts the prefab carries.</summary>
		public static readonly Dictionary<string, Type[]> Prefabs = new Dictionary<string, Type[]>();

		/// <summary>Prefab path to what the prefab file holds beyond its scripts: children, sizes, layers, tags and clips.</summary>
		public static readonly Dictionary<string, Action<GameObject>> PrefabContent = new Dictionary<string, Action<GameObject>>();

		/// <summary>Where PlayerPrefs.Save keeps the preferences, read again at the next start.</summary>
		public static string PrefsPath = "playerprefs.txt";

		public static bool Online = true;

		public static bool HasQuit { get { return Runtime.s_quit; } }

		/// <summary>Loads scene 0, as the engine does at launch.</summary>
		public static void Launch()
		{
			PlayerPrefs.Load();
			Runtime.LoadNow(0);
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count && !Runtime.s_quit; i++)
			{
				Runtime.Frame();
			}
		}

		/// <summary>One finger down at (x, y), moved through the given points, then lifted: a frame each step.</summary>
		public static void Touch(float x, float y, params Vector2[] path)
		{
			Input.SetTouch(TouchPhase.Began, new Vector2(x, y));
			Frames(1);
			Vector2 last = new Vector2(x, y);
			foreach (Vector2 point in path)
			{
				Input.SetTouch(TouchPhase.Moved, point);
				Frames(1);
				last = point;
			}
			Input.SetTouch(TouchPhase.Ended, last);
			Frames(1);
			Input.ClearTouches();
		}

		public static void Key(KeyCode key)
		{
			Input.s_keysDown.Add(key);
			Frames(1);
		}

		/// <summary>A button press: the handler is sent to the first active script that has it, as NGUI does.</summary>
		public static bool Click(string handler)
		{
			MonoBehaviour target = Runtime.Live().FirstOrDefault(b => Runtime.Method(b.GetType(), handler, 0) != null);
			if (target == null)
			{
				Debug.Log("no button for " + handler);
				return false;
			}
			Runtime.Send(target, handler);
			return true;
		}

		/// <summary>Sends an engine message such as OnApplicationQuit or OnApplicationFocus to every live script.</summary>
		public static void Broadcast(string message, params object[] arguments)
		{
			Runtime.Broadcast(message, arguments);
		}

		/// <summary>The live, active objects with a script of type T.</summary>
		public static T[] Live<T>() where T : Component
		{
			return Object.FindObjectsOfType<T>();
		}
	}
}
