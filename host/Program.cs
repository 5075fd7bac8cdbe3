// host: the start that does the engine's part — reads the player's commands from standard input.
using System;
using System.IO;
using UnityEngine;

static class Program {

	static int Main () {
		string prefs = Environment.GetEnvironmentVariable ("DOMINO_PREFS");
		if (string.IsNullOrEmpty (prefs)) {
			prefs = Path.Combine (Path.GetTempPath (), "domino-prefs.txt");
		}
		Console.WriteLine (Game.Help);
		// The game starts at the first command that is not a setting, so settings can apply from launch.
		bool booted = false;
		string line;
		while ((line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			if (line.Length == 0 || line.StartsWith ("#")) {
				continue;
			}
			if (!booted && Game.IsSetting (line)) {
				Game.Apply (line);
				continue;
			}
			if (!booted) {
				Game.Boot (prefs);
				booted = true;
			}
			if (!Game.Command (line) || Engine.Quitted) {
				break;
			}
		}
		if (!booted) {
			Game.Boot (prefs);
		}
		return 0;
	}
}
