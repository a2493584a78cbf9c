using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game: loads scene 0 and plays it from typed commands, one a line.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Start(args.Contains("ios"), Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"), Path.Combine(AppContext.BaseDirectory, "StreamingAssets"));
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Console.WriteLine("> " + line);
			Run(line);
		}
		Host.Quit();
	}

	/// <summary>
	/// Starts the game with its saved preferences and streaming-assets folder; the log goes to the
	/// console unless the caller has pointed it elsewhere.
	/// </summary>
	public static void Start(bool ios, string prefsFile, string streamingAssets)
	{
		Host.Start(() => Scene.Build(ios), prefsFile, streamingAssets);
		Host.Frame();
	}

	/// <summary>
	/// Runs one typed command and returns what followed it in the log.
	/// </summary>
	public static string Run(string command)
	{
		int from = Host.Log.Count;
		string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.FirstOrDefault() ?? "";
		string name = string.Join(" ", words.Skip(1));
		switch (verb)
		{
			case "tap":
				EasyTouch.TouchDown();
				Host.Frame();
				EasyTouch.TouchUp();
				break;
			case "press":
			case "hold":
				float seconds = 0;
				if (verb == "hold" && (words.Length < 3 || !float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)))
				{
					Host.Write("hold takes a button name and seconds");
					break;
				}
				if (verb == "hold")
					name = string.Join(" ", words.Skip(1).SkipLast(1));
				if (!ETCInput.OnScreen(name))
				{
					Host.Write(name + " is not on screen");
					break;
				}
				int frames = Math.Max(1, (int)Math.Round(seconds / Host.FrameTime));
				ETCInput.Hold(name, frames);
				for (int i = 0; i < frames; i++)
					Host.Frame();
				break;
			case "wait":
				if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				{
					Host.Write("wait takes seconds");
					break;
				}
				for (int i = 0; i < Math.Round(seconds / Host.FrameTime); i++)
					Host.Frame();
				break;
			case "show":
				Host.Write(Host.Show().TrimEnd());
				break;
			default:
				Host.Write("commands: tap, press NAME, hold NAME SECONDS, wait SECONDS, show, quit");
				break;
		}
		return string.Join("\n", Host.Log.Skip(from));
	}
}
