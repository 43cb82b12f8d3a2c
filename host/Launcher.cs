using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: does the engine's part (scenes, frames, input) and reads one command a line from
/// standard input or from the file named as its argument (see README).
/// </summary>
public static class Launcher
{
	private const float settleSeconds = 0.5f;
	private static int _urlsShown, _logShown, _soundsShown, _adsShown;

	public static void Main(string[] args)
	{
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Boot(Path.Combine(AppContext.BaseDirectory, "player.prefs"));
		Console.Write(Do("show"));
		string line;
		while ((line = input.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.Write(Do(line));
			if (line.Trim() == "quit" || Application.QuitRequested)
			{
				break;
			}
		}
	}

	/// <summary>
	/// A new world with the scenes registered, the saved preferences read from prefsPath (in memory
	/// when null) and the MainMenu scene loaded.
	/// </summary>
	public static void Boot(string prefsPath = null)
	{
		Engine.Reset();
		// A new run: the help pages' once-per-run flags start again.
		Activation.isActiveSingle = Activation.isActiveMultiplayer = Activation.isActivePractice = false;
		_urlsShown = _logShown = _soundsShown = 0;
		_adsShown = Heyzap.HeyzapAds.Asked.Count;
		Scenes.Register();
		PlayerPrefs.FilePath = prefsPath;
		Application.LoadLevel("MainMenu");
		Engine.Run(settleSeconds);
	}

	/// <summary>
	/// Runs one command and returns what it prints.
	/// </summary>
	public static string Do(string commandLine)
	{
		string[] words = commandLine.Trim().Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return "";
		}
		string rest = commandLine.Trim().Substring(words[0].Length).Trim();
		switch (words[0])
		{
		case "press":
			if (!Futile.VisibleNodes<FButton>().Any(b => ButtonText(b) == rest))
			{
				return "no visible button '" + rest + "'\n";
			}
			Vector2 pixel = PixelOf(rest);
			Tap(pixel.x, pixel.y);
			break;
		case "tap":
			Tap(Number(words[1]), Number(words[2]));
			break;
		case "swipe":
			Swipe(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4])));
			break;
		case "key":
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
			Engine.Run(settleSeconds);
			break;
		case "knock":
			GameObject[] pins = Engine.Objects.Where(p => p.CompareTag(Tags.pin)).OrderBy(p => p.name).ToArray();
			foreach (string number in words.Skip(1))
			{
				// A fallen pin lies on its side, which the pin scan reads from its angles.
				pins[int.Parse(number) - 1].transform.rotation = Quaternion.Euler(90, 0, 0);
			}
			break;
		case "gui":
			GUI.Click(rest);
			Engine.Run(settleSeconds);
			break;
		case "native":
			GameObject target = GameObject.Find(words[1]);
			if (target == null)
			{
				return "no object '" + words[1] + "'\n";
			}
			target.SendMessage(words[2], words.Length > 3 ? rest.Substring(rest.IndexOf(words[2]) + words[2].Length).Trim() : "");
			Engine.Run(settleSeconds);
			break;
		case "wait":
			Engine.Run(Number(words[1]));
			break;
		case "show":
			return Show();
		case "quit":
			Application.Quit();
			break;
		default:
			return "unknown command '" + words[0] + "'\n";
		}
		return Application.QuitRequested ? "(the game quit)\n" : "";
	}

	private static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	private static void Tap(float x, float y)
	{
		Vector2 at = new Vector2(x, y);
		Input.SetTouches(new Touch(0, at, TouchPhase.Began, Vector2.zero));
		Engine.Frame();
		Input.SetTouches(new Touch(0, at, TouchPhase.Ended, Vector2.zero));
		Engine.Frame();
		Engine.Run(settleSeconds);
	}

	private static void Swipe(Vector2 from, Vector2 to)
	{
		const int steps = 10;
		Input.SetTouches(new Touch(0, from, TouchPhase.Began, Vector2.zero));
		Engine.Frame();
		Vector2 last = from;
		for (int i = 1; i <= steps; i++)
		{
			Vector2 at = Vector2.Lerp(from, to, (float)i / steps);
			Input.SetTouches(new Touch(0, at, TouchPhase.Moved, at - last));
			Engine.Frame();
			last = at;
		}
		Input.SetTouches(new Touch(0, to, TouchPhase.Ended, Vector2.zero));
		Engine.Frame();
		Engine.Run(settleSeconds);
	}

	/// <summary>
	/// The screen pixel at the centre of the top-most visible button with that text.
	/// </summary>
	public static Vector2 PixelOf(string buttonText)
	{
		FButton button = Futile.VisibleNodes<FButton>().Last(b => ButtonText(b) == buttonText);
		return Futile.StageToScreen(button.LocalToGlobal(button.hitRect.center));
	}

	/// <summary>
	/// A button is named by its label, or by its element when it has no label.
	/// </summary>
	private static string ButtonText(FButton button)
	{
		return button.label != null && button.label.text.Length > 0 ? button.label.text : button.sprite.element.name;
	}

	private static string Show()
	{
		StringBuilder shown = new StringBuilder();
		FutileMain main = FutileMain.instance;
		shown.AppendLine("level: " + Application.loadedLevelName);
		shown.AppendLine("page: " + (main != null && main.currentPage != null ? main.currentPage.GetType().Name + (main.currentPage.isVisible ? "" : " (hidden)") : "none"));
		shown.AppendLine("labels: " + string.Join(" | ", Futile.VisibleNodes<FLabel>().Where(l => !(l.container is FButton) && l.text.Length > 0).Select(l => l.text)));
		shown.AppendLine("buttons: " + string.Join(" | ", Futile.VisibleNodes<FButton>().Select(ButtonText)));
		if (GUI.Shown.Count > 0)
		{
			shown.AppendLine("on-screen: " + string.Join(" | ", GUI.Shown));
		}
		List<string> texts = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => new {o.name, text = o.GetComponent<TextMesh>() != null ? o.GetComponent<TextMesh>().text
			: o.GetComponent<UnityEngine.UI.Text>() != null ? o.GetComponent<UnityEngine.UI.Text>().text : ""}).Where(o => !string.IsNullOrEmpty(o.text)).Select(o => o.name + "=" + o.text).ToList();
		if (texts.Count > 0)
		{
			shown.AppendLine("texts: " + string.Join(" ", texts));
		}
		shown.AppendLine("coins: " + PlayerPrefs.GetInt("TotalCoinsInGame"));
		shown.AppendLine("music: " + FSoundManager.currentMusic);
		// A new Futile (a scene's own menu layer) starts the list again.
		_soundsShown = Math.Min(_soundsShown, FSoundManager.soundsPlayed.Count);
		shown.AppendLine("sounds: " + string.Join(", ", FSoundManager.soundsPlayed.Skip(_soundsShown)));
		_soundsShown = FSoundManager.soundsPlayed.Count;
		AppendNew(shown, "url opened: ", Application.OpenedURLs, ref _urlsShown);
		AppendNew(shown, "ad asked: ", Heyzap.HeyzapAds.Asked, ref _adsShown);
		AppendNew(shown, "log: ", Engine.Log, ref _logShown);
		return shown.ToString();
	}

	private static void AppendNew(StringBuilder shown, string prefix, List<string> lines, ref int alreadyShown)
	{
		foreach (string line in lines.Skip(alreadyShown))
		{
			shown.AppendLine(prefix + line);
		}
		alreadyShown = lines.Count;
	}
}
