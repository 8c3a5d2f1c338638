// The host program: does the engine's part of starting and running the scripts on the Unity
// stand-in. It builds the scenes in code, loads "intro" and runs frames as typed commands ask.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Only an ArgumentException gives exit code 2. That covers an unknown option or menu, and
	/// Enum.Parse given an unknown platform name.
	/// </summary>
	public static int Main(string[] args)
	{
		try { Host.Run(args, Console.In, Console.Out); }
		catch (ArgumentException e) { Console.Error.WriteLine(e.Message); return 2; }
		return 0;
	}
}

/// <summary>The options and the command loop; tests run it as the program does.</summary>
public static class Host
{
	/// <summary>
	/// These are static, so Run resets each of them at its start. A second run in the same process,
	/// as tests make, starts from the defaults again.
	/// </summary>
	public static string Menu = "MenuNavigation";
	public static string SocialFile;
	public static string HostsFile;

	public static void Run(string[] args, TextReader input, TextWriter output)
	{
		// Reset sets the platform to WindowsPlayer, so it must come before the options loop, where
		// --platform overrides it.
		Engine.Reset();
		Menu = "MenuNavigation";
		string prefs = "playerprefs.txt";
		SocialFile = "social.txt";
		HostsFile = Path.Combine(Path.GetTempPath(), "masterserver-hosts.txt");
		// Options are read in pairs. A trailing option with no value is dropped without error: for
		// ["--menu"] alone, i + 1 < 1 fails at once.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			string value = args[i + 1];
			switch (args[i])
			{
				case "--menu": Menu = value; break;
				case "--platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), value); break;
				case "--prefs": prefs = value; break;
				case "--social": SocialFile = value; break;
				case "--hosts": HostsFile = value; break;
				case "--seed": UnityEngine.Random.InitState(int.Parse(value)); break;
				default: throw new ArgumentException("unknown option " + args[i]);
			}
		}
		// The file paths and preferences are set before Register and the intro load, so scripts
		// woken by the scene already see them. Register must come before LoadNow, which looks the
		// scene up by name.
		MasterServer.hostsFile = HostsFile;
		PlayerPrefs.Open(prefs);
		Social.storeFile = SocialFile;
		Scenes.Register();
		Engine.LoadNow("intro");

		string line;
		// The loop stops at the end of input or once a command or script has set
		// Engine.QuitRequested.
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Command(line, output);
		}
		// The end of the input closes the program, as a quit does.
		if (!Engine.QuitRequested) Engine.Quit();
		Network.Disconnect();
		output.Flush();
	}

	/// <summary>
	/// Seconds become a frame count, with at least one frame. At 0.02 s a frame, "wait 0.5" runs 25
	/// frames and "wait 0" runs 1.
	/// </summary>
	static int Frames(float seconds) { return Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)); }

	static void RunFrames(int count)
	{
		// Frames stop early once a quit is requested.
		for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Command(string line, TextWriter output)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The rest is the whole line after the first word. Names with spaces, such as "where Main
		// Camera", keep them.
		string rest = line.Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "wait": RunFrames(Frames(Number(rest))); break;
			case "screen": Screen(output); break;
			case "where":
				GameObject found = GameObject.Find(rest);
				output.WriteLine(found == null ? rest + " not found" : rest + " " + found.transform.position);
				break;
			case "click": Click(rest, output); break;
			case "type": TypeText(rest); break;
			case "slide": Slide(int.Parse(words[1]), Number(words[2]), output); break;
			case "choose":
				GameObject box = GameObject.Find(words[1]);
				Dropdown dropdown = box == null ? null : box.GetComponentInChildren<Dropdown>();
				if (dropdown == null) output.WriteLine("no dropdown " + words[1]);
				else { dropdown.value = int.Parse(words[2]); RunFrames(1); }
				break;
			case "key":
				var key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
				// The key stays down through every frame of the wait and is released only after
				// the last one.
				Input.PressKey(key);
				RunFrames(Frames(Number(words[2])));
				Input.ReleaseKey(key);
				break;
			case "touch": Touch(words); break;
			// Tilt sets only the x component of the acceleration. y and z are 0.
			case "tilt": Input.acceleration = new Vector3(Number(rest), 0, 0); break;
			case "quit": Application.Quit(); break;
			default: output.WriteLine("unknown command " + words[0]); break;
		}
	}

	static void Screen(TextWriter output)
	{
		// Output order is the scene name, then the immediate-mode lines drawn last frame, then the
		// uGUI widgets depth-first from each root in creation order.
		output.WriteLine("scene " + Engine.SceneName);
		foreach (string drawn in GUI.LastFrame) output.WriteLine(drawn);
		foreach (GameObject root in Engine.SceneObjects().Where(g => g.transform.parent == null).ToArray()) Widgets(root, output);
	}

	static void Widgets(GameObject go, TextWriter output)
	{
		// An inactive object hides its whole subtree, so hidden panels print nothing.
		if (!go.activeInHierarchy) return;
		foreach (Component c in go.GetComponents<Component>())
		{
			// A Text's colour is printed only when it is not white.
			string shown = c is Text t ? "ui-text " + go.name + ": " + t.text + (t.color == Color.white ? "" : " (" + t.color + ")")
				: c is Button ? "ui-button " + go.name
				: c is Dropdown d ? "ui-dropdown " + go.name + ": " + d.value + " [" + string.Join(" | ", d.options.Select(o => o.text)) + "]"
				: c is Slider s ? "ui-slider " + go.name + ": " + s.value.ToString(CultureInfo.InvariantCulture)
				: c is InputField f ? "ui-field " + go.name + ": " + f.text
				: null;
			// Newlines are written as \n so each widget stays on one line. Click matches button
			// text in the same form.
			if (shown != null) output.WriteLine(shown.Replace("\n", "\\n"));
		}
		foreach (Transform child in Enumerable.Range(0, go.transform.childCount).Select(go.transform.GetChild).ToArray()) Widgets(child.gameObject, output);
	}

	static void Click(string text, TextWriter output)
	{
		var buttons = GUI.LastFrame.Where(l => l.StartsWith("button ")).Select(l => l.Substring(7)).ToList();
		// An exact label wins over a prefix match. For "click Play", "Play" is taken before "Play
		// online", and with no exact match the first label starting with "Play" is used.
		string label = buttons.FirstOrDefault(b => b == text) ?? buttons.FirstOrDefault(b => b.StartsWith(text));
		if (label != null)
		{
			GUI.Click(label);
			RunFrames(2);
			return;
		}
		// The uGUI fallback runs only when no drawn button matches. FindObjectsOfType skips
		// inactive objects, so only buttons on shown panels can be clicked.
		Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b =>
			b.name == text || (b.GetComponentInChildren<Text>() != null && b.GetComponentInChildren<Text>().text.Replace("\n", "\\n") == text));
		if (button == null) { output.WriteLine("no button " + text); return; }
		button.onClick.Invoke();
		RunFrames(1);
	}

	static void TypeText(string text)
	{
		// A drawn immediate-mode field takes the text first; otherwise the first active InputField
		// does. With neither, nothing happens and nothing is printed.
		if (GUI.LastFrame.Any(l => l.StartsWith("field ")))
		{
			GUI.Type(0, text);
			RunFrames(2);
			return;
		}
		InputField field = UnityEngine.Object.FindObjectOfType<InputField>();
		if (field == null) return;
		field.text = text;
		field.onEndEdit.Invoke(text);
		RunFrames(1);
	}

	/// <summary>
	/// The number is 1-based and counts the immediate-mode sliders drawn last frame first, then the
	/// uGUI sliders in scene order. With 2 drawn, "slide 3 50" sets the first uGUI slider to 50.
	/// </summary>
	static void Slide(int number, float value, TextWriter output)
	{
		int drawn = GUI.LastFrame.Count(l => l.StartsWith("slider "));
		if (number <= drawn)
		{
			GUI.Slide(number - 1, value);
			RunFrames(2);
			return;
		}
		Slider[] sliders = UnityEngine.Object.FindObjectsOfType<Slider>();
		// A number past both groups only prints "no slider" and runs no frame.
		if (number - drawn > sliders.Length) { output.WriteLine("no slider " + number); return; }
		sliders[number - drawn - 1].value = value;
		RunFrames(1);
	}

	/// <summary>
	/// The words are x, y, seconds and an optional per-frame dx and dy. At 0.02 s a frame, "touch
	/// 100 200 0.06 5 0" runs three frames at x 100 (Began), 105 and 110 (Moved), then one Ended
	/// frame at 110.
	/// </summary>
	static void Touch(string[] words)
	{
		var position = new Vector2(Number(words[1]), Number(words[2]));
		Vector2 delta = words.Length > 4 ? new Vector2(Number(words[4]), Number(words[5])) : Vector2.zero;
		int frames = Frames(Number(words[3]));
		for (int i = 0; i < frames && !Engine.QuitRequested; i++)
		{
			if (i > 0) position += delta;
			// Without a delta, every frame after the first is Stationary.
			TouchPhase phase = i == 0 ? TouchPhase.Began : delta != Vector2.zero ? TouchPhase.Moved : TouchPhase.Stationary;
			Input.SetTouches(new UnityEngine.Touch { position = position, deltaPosition = i == 0 ? Vector2.zero : delta, phase = phase });
			Engine.Frame();
		}
		Input.SetTouches(new UnityEngine.Touch { position = position, phase = TouchPhase.Ended });
		RunFrames(1);
		// With no touches passed, the touch list is cleared, so later frames see no touch.
		Input.SetTouches();
	}
}
