// A plain stand-in for the Unity engine's screen, GUI, input, saved settings and logging, and for the games portal's web page behind Application, so that the scripts in src/ run here; not the engine or the page themselves. The host sets the input and reads what was drawn or sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Vector2 pointer;
		internal static bool pointerHeld;
		internal static Vector2? released;
		public static Vector3 acceleration;

		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKeyDown(string name) => down.Contains(name);
		public static bool GetKeyUp(string name) => up.Contains(name);
		public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;

		// Host side: what it sets is seen by the next frame.
		public static void Press(string key)
		{
			held.Add(key);
			down.Add(key);
		}

		public static void Release(string key)
		{
			held.Remove(key);
			up.Add(key);
		}

		public static void SetAxis(string name, float value) => axes[name] = value;

		// GUI coordinates, origin top left.
		public static void PointerDown(float x, float y)
		{
			pointer = new Vector2(x, y);
			pointerHeld = true;
		}

		public static void PointerUp()
		{
			pointerHeld = false;
			released = pointer;
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			released = null;
		}

		internal static void Reset()
		{
			EndFrame();
			held.Clear();
			axes.Clear();
			acceleration = Vector3.zero;
			pointerHeld = false;
		}
	}

	public static class GUI
	{
		// The text of every control drawn in the last GUI pass.
		public static readonly List<string> drawn = new List<string>();

		// Answers in the pass after the pointer was released over it.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add(text);
			return Input.released is Vector2 p && position.Contains(p);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, image ? image.name : "", style);

		// Answers in every pass while the pointer is down over it.
		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			drawn.Add(text);
			return Input.pointerHeld && position.Contains(Input.pointer);
		}

		public static void Label(Rect position, string text, GUIStyle style) => drawn.Add(text);
	}

	public static class GUILayout
	{
		internal static int row;

		// Laid from the top left down, 20 high and screen wide; a click flips it.
		public static bool Toggle(bool value, string text)
		{
			var position = new Rect(0, row++ * 20, Screen.width, 20);
			return GUI.Button(position, text, null) ? !value : value;
		}
	}

	// Kept in memory and in playerprefs.txt in the working folder, read at first use.
	public static class PlayerPrefs
	{
		const string file = "playerprefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values()
		{
			if (values == null) {
				values = new Dictionary<string, int>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
						if (line.Split('=') is [string key, string value] && int.TryParse(value, out int number))
							values[key] = number;
			}
			return values;
		}

		static void Save() => File.WriteAllLines(file, Values().Select(p => p.Key + "=" + p.Value));

		public static bool HasKey(string key) => Values().ContainsKey(key);
		public static int GetInt(string key) => Values().TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values().Clear();
			Save();
		}
	}

	// The page stand-in prints what goes to the web page, one line each, and keeps it in page; the
	// page's answers come from the host as SendMessage to the named object.
	public static class Application
	{
		public static readonly List<string> page = new List<string>();
		// Scene builders by level name, put here by the host.
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();

		static void ToPage(string line)
		{
			page.Add(line);
			Console.WriteLine("page: " + line);
		}

		public static void ExternalEval(string script) => ToPage(script);

		public static void ExternalCall(string functionName, params object[] args) =>
			ToPage(functionName + "(" + string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");

		// Nothing is bought and nothing answers.
		public static void OpenURL(string url) => ToPage("open " + url);

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			if (!levels.TryGetValue(levelName, out Action build)) {
				Console.WriteLine("Level '" + levelName + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			build();
			return new AsyncOperation { isDone = true };
		}
	}
}
