using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game as the engine would, then follows the steps on the command line:
///   frames N | click Handler | tap X Y | drag X1 Y1 X2 Y2 | key Escape | offline
/// and prints what the screen shows: the active panels and labels, and the saved preferences.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		Engine.Launch();
		Engine.Frames(2);

		for (int i = 0; i < args.Length && !Engine.HasQuit; i++)
		{
			switch (args[i])
			{
			case "frames":
				Engine.Frames(int.Parse(args[++i]));
				break;
			case "click":
				Engine.Click(args[++i]);
				Engine.Frames(1);
				break;
			case "tap":
				Engine.Touch(float.Parse(args[++i]), float.Parse(args[++i]));
				break;
			case "drag":
				float x = float.Parse(args[++i]), y = float.Parse(args[++i]);
				float toX = float.Parse(args[++i]), toY = float.Parse(args[++i]);
				Engine.Touch(x, y, Enumerable.Range(1, 5).Select(s => new Vector2(x + (toX - x) * s / 5, y + (toY - y) * s / 5)).ToArray());
				break;
			case "key":
				Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), args[++i]));
				break;
			case "offline":
				Engine.Online = false;
				break;
			default:
				Console.Error.WriteLine("unknown step " + args[i]);
				return 2;
			}
		}

		Console.WriteLine("-- panels");
		foreach (UIPanel panel in Engine.Live<UIPanel>())
		{
			Console.WriteLine(panel.name);
		}
		Console.WriteLine("-- labels");
		foreach (UILabel label in Engine.Live<UILabel>())
		{
			Console.WriteLine(label.name + ": " + label.text);
		}
		Console.WriteLine("-- preferences");
		foreach (var pref in PlayerPrefs.s_values.OrderBy(p => p.Key, StringComparer.Ordinal))
		{
			Console.WriteLine(pref.Key + " = " + pref.Value);
		}
		return 0;
	}
}
