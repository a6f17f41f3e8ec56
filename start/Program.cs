using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

// The start: plays Unity's part. Registers the two scenes, loads the splash, then runs frames and the player's
// input from the commands typed on standard input, one a line, until its end.
public static class Program
{
	const string Usage = "commands: wait S | tap X Y | tap NAME | drag X1 Y1 X2 Y2 | press NAME | choose NAME N | key K | look";

	static void Main()
	{
		Begin();
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
	}

	public static void Begin()
	{
		Engine.AddScene(0, "Splash", SplashScene.Build);
		Engine.AddScene(1, "Game", GameScene.Build);
		Engine.LoadScene(0);
	}

	public static void Do(string line)
	{
		string[] args = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (args.Length == 0) return;
		string name = string.Join(" ", args.Skip(1));
		try
		{
			switch (args[0])
			{
				case "wait": Engine.Run(F(args[1])); break;
				case "tap": Tap(name, args); break;
				case "drag": Touch(new Vector3(F(args[1]), F(args[2])), new Vector3(F(args[3]), F(args[4])), 5); break;
				case "press": Press(name); break;
				case "choose": Choose(string.Join(" ", args.Skip(1).SkipLast(1)), int.Parse(args[args.Length - 1])); break;
				case "key": Engine.Key(args[1]); Engine.Step(); Engine.Step(); break;
				case "look": Look(); break;
				default: Console.WriteLine(Usage); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine(Usage);
		}
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Tap(string name, string[] args)
	{
		if (args.Length == 3 && float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
			&& float.TryParse(args[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
		{
			Touch(new Vector3(x, y), new Vector3(x, y), 0);
			return;
		}
		// Of several objects with that name, one with a collider is what a tap means.
		var found = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name).OrderBy(t => t.GetComponent<Collider2D>() == null);
		Transform target = found.FirstOrDefault();
		if (target == null) Console.WriteLine("no object " + name);
		else Touch(target.position, target.position, 0);
	}

	// Fire1 down at one world point, held for some frames, released at the other.
	static void Touch(Vector3 from, Vector3 to, int frames)
	{
		Engine.Press("Fire1", Camera.main.WorldToScreenPoint(from));
		Engine.Step();
		for (int i = 0; i < frames; i++) Engine.Step();
		Engine.Release("Fire1", Camera.main.WorldToScreenPoint(to));
		Engine.Step();
	}

	static void Press(string name)
	{
		Button button = Buttons().FirstOrDefault(b => b.name == name);
		if (button != null) Safely(button.onClick.Invoke);
		else if (UnityEngine.Object.FindObjectsOfType<Button>().Any(b => b.name == name)) Console.WriteLine(name + " is not interactable");
		else Console.WriteLine("no button " + name);
	}

	static void Choose(string name, int option)
	{
		Dropdown dropdown = UnityEngine.Object.FindObjectsOfType<Dropdown>().FirstOrDefault(d => d.name == name);
		if (dropdown == null) Console.WriteLine("no dropdown " + name);
		else Safely(() => dropdown.value = option);
	}

	// As Unity's event system does, an exception in a handler is logged and the game goes on.
	static void Safely(Action handler)
	{
		try { handler(); }
		catch (Exception e) { Debug.LogException(e); }
	}

	static IEnumerable<Button> Buttons()
	{
		return UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.enabled && b.interactable && Shown(b) && Reachable(b));
	}

	// A shown view tagged Cover fills the screen, so only its own buttons can be pressed.
	static bool Reachable(Button button)
	{
		GameObject cover = GameObject.FindGameObjectWithTag("Cover");
		if (cover == null) return true;
		for (Transform t = button.transform; t != null; t = t.parent)
			if (t == cover.transform) return true;
		return false;
	}

	// Rich text as it shows: a transparent colour hides its run (the typing dialogue), other tags go.
	static string Visible(string text)
	{
		text = Regex.Replace(text, "<color=#[0-9a-fA-F]{6}00>.*?</color>", "", RegexOptions.Singleline);
		return Regex.Replace(text, "<[^>]*>", "");
	}

	// On screen and not shrunk to nothing.
	static bool Shown(Component c)
	{
		Vector3 s = c.transform.lossyScale, p = Camera.main.WorldToScreenPoint(c.transform.position);
		return s.x != 0 && s.y != 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}

	static string At(Transform t)
	{
		return string.Format(CultureInfo.InvariantCulture, " at ({0:0.0}, {1:0.0})", t.position.x, t.position.y);
	}

	// The texts a player reads, what can be tapped or pressed, and the puzzle grid (column x, row y).
	static void Look()
	{
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			if (text.enabled && Visible(text.text) != "" && text.color.a > 0 && Shown(text))
				Console.WriteLine(text.name + ": " + Visible(text.text));
		GridManager grid = GridManager.instance;
		bool puzzle = grid != null && grid.GridArray != null;
		foreach (Collider2D c in UnityEngine.Object.FindObjectsOfType<Collider2D>())
			if (c.enabled && Shown(c) && !(puzzle && c.transform.parent == grid.transform && c.GetComponent<Bubble>() != null))
				Console.WriteLine("tap " + c.name + At(c.transform));
		foreach (Button button in Buttons())
			Console.WriteLine("press " + button.name + At(button.transform));
		if (!puzzle) return;
		Console.WriteLine("grid" + At(grid.transform) + ", (name) cannot be tapped:");
		for (int y = grid.yCount - 1; y >= 0; y--)
		{
			string row = y.ToString().PadLeft(2) + " |";
			for (int x = 0; x < grid.xCount; x++)
			{
				Bubble b = grid.GridArray[x, y];
				row += " " + (b == null ? "." : b.GetComponent<Collider2D>().enabled ? b.nameID : "(" + b.nameID + ")");
			}
			Console.WriteLine(row);
		}
	}
}
