/*
 * Reads commands from standard input after building the loading scene, echoes each one and hands
 * it to Run. Run steps frames, feeds host-side input, sends a message to a named object, or dumps
 * the score displays, saved settings and drawn GUI text. A bad number or a missing argument prints
 * the usage line and the loop goes on. Status prints only the time until Scenes has built the
 * ship.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The engine's host: starts the loading scene, then runs frames and input on commands from
// standard input, one a line.
public static class Program
{
	public static void Main()
	{
		Scenes.Loading();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Console.WriteLine("> " + line);
			try {
				Run(words);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Usage();
			}
		}
	}

	static void Run(string[] words)
	{
		switch (words[0]) {
			case "run":
				int frames = int.Parse(words[1]);
				for (int i = 1; i <= frames; i++) {
					Engine.Frame();
					// Status runs every 60th frame and after the last one: run 150 prints at
					// frames 60, 120 and 150, and run 0 steps and prints nothing.
					if (i % 60 == 0 || i == frames)
						Status();
				}
				break;
			case "press":
				Input.Press(words[1]);
				break;
			case "release":
				Input.Release(words[1]);
				break;
			case "click":
				Input.PointerDown(Number(words[1]), Number(words[2]));
				Input.PointerUp();
				break;
			case "tilt":
				Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), 0);
				break;
			case "tap":
				GameObject target = GameObject.Find(words[1]);
				if (target == null)
					Console.WriteLine("no running object " + words[1]);
				else
					target.SendMessage(words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
				break;
			case "show":
				// Before Game has run, displays is null, so show prints no displays but still
				// prints the prefs and drawn lines.
				foreach (NumDisplay display in Scenes.displays ?? new NumDisplay[0])
					Console.WriteLine(display.name + ": [" + Scenes.Shown(display) + "]");
				Console.WriteLine("prefs: Traveled=" + PlayerPrefs.GetInt("Traveled") + " Rescued=" + PlayerPrefs.GetInt("Rescued") + " Sound=" + GameCore.soundOn + " Music=" + GameCore.musicOn);
				Console.WriteLine("drawn: " + string.Join(", ", GUI.drawn.Select(text => "\"" + text + "\"")));
				break;
			default:
				Usage();
				break;
		}
	}

	static void Status()
	{
		if (Scenes.ship == null) {
			Console.WriteLine(F("t={0:0.00} loading", Time.time));
			return;
		}
		Vector3 ship = Scenes.ship.position;
		Console.WriteLine(F("t={0:0.00} state={1} orbit={2} ship=({3:0.0},{4:0.0}) score={5} rescued={6} dist={7} hole={8:0.0}",
			Time.time, GameCore.gameState, GameCore.inOrbit, ship.x, ship.y, GameCore.score, GameCore.rescueScore, Scenes.distance.text, Scenes.blackHole.position.y));
	}

	static string F(string format, params object[] args) => string.Format(CultureInfo.InvariantCulture, format, args);

	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	static void Usage() => Console.WriteLine("commands: run N | press KEY | release KEY | click X Y | tilt X Y | tap OBJECT METHOD [TEXT] | show");
}
