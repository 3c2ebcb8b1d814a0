using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game in a terminal: it runs from the splash to the title screen and shows it, then
/// reads commands from standard input until it ends. The game's log goes to Player.log beside the
/// program, as the engine's player log.
/// </summary>
public static class Program
{
	private const string help = "Commands: tap NAME | hold KEY | release KEY | wait SECONDS | show | quit";

	public static void Main (string[] args)
	{
		Host.log = new StreamWriter (Path.Combine (AppContext.BaseDirectory, "Player.log")) { AutoFlush = true };
		Play.Boot ();
		Play.Wait (3f);
		Console.Write (Play.Show ());
		Console.WriteLine (help);
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null) {
			string[] words = line.Trim ().Split (new[] { ' ' }, 2);
			string argument = words.Length > 1 ? words [1].Trim () : string.Empty;
			KeyCode key;
			float seconds;
			switch (words [0]) {
			case "tap":
				Console.WriteLine (Play.Tap (argument) ? "tapped " + argument : "no active button " + argument);
				break;
			case "hold":
			case "release":
				if (!Enum.TryParse (argument, out key))
					Console.WriteLine ("keys: " + string.Join (", ", Enum.GetNames (typeof(KeyCode))));
				else if (words [0] == "hold")
					Play.Hold (key);
				else
					Play.Release (key);
				break;
			case "wait":
				if (float.TryParse (argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
					Play.Wait (seconds);
				else
					Console.WriteLine (help);
				break;
			case "show":
				Console.Write (Play.Show ());
				break;
			case "quit":
				return;
			case "":
				break;
			default:
				Console.WriteLine (help);
				break;
			}
		}
		if (Host.quit)
			Console.WriteLine ("The game quit.");
	}
}
