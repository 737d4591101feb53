using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;

/// <summary>
/// Each test is a launch of its own: the engine stand-in, the plug-ins, the game and the start are
/// loaded afresh for it, so the game's statics begin as on a device, and the scene table is the start's.
/// </summary>
public static class Launch
{
	class FreshLoad : AssemblyLoadContext
	{
		static readonly string[] s_fresh = { "UnityEngine", "Plugins", "Game", "Example", "Tests" };

		public FreshLoad() : base(true) { }

		protected override Assembly Load(AssemblyName name)
		{
			return Array.IndexOf(s_fresh, name.Name) < 0 ? null : LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
		}
	}

	/// <summary>
	/// Called first in a test: in the shared load it runs the same test in a fresh one and returns
	/// true; in the fresh one it returns false and the test goes on.
	/// </summary>
	public static bool Elsewhere(object test, [CallerMemberName] string name = null)
	{
		if (AssemblyLoadContext.GetLoadContext(test.GetType().Assembly) != AssemblyLoadContext.Default)
		{
			return false;
		}
		FreshLoad load = new FreshLoad();
		try
		{
			Type type = load.LoadFromAssemblyName(test.GetType().Assembly.GetName()).GetType(test.GetType().FullName);
			type.GetMethod(name).Invoke(Activator.CreateInstance(type), null);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
		finally
		{
			load.Unload();
		}
		return true;
	}

	/// <summary>Starts the game at the main menu, with the preferences a first launch has.</summary>
	public static void Game()
	{
		Engine.PrefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Debug.s_quiet = true;
		Scenes.Register();
		Engine.Launch();
		Engine.Frames(2);
	}
}
