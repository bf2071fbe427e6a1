/*
 * Main sets a 1280×720 screen, loads the saved prefs, registers the scene builders and queues
 * scene 0, then steps two frames so the scene exists and its scripts have started before the first
 * command. Each input line is echoed and handed to Run until input ends or Application.Quit sets
 * Host.quit, and the prefs are written back at the end. Run finds its target among active objects,
 * changes the shared static Input state or the object itself, and then steps frames through Host
 * so scripts react.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the part of Unity's player for the game's scripts. It builds the scenes in code
/// (Scenes), starts at scene 0, runs frames of 1/50 s and takes one command a line on standard input.
/// </summary>
public static class Program
{
	const float Step = 0.02f;

	public static void Main()
	{
		Screen.width = 1280;
		Screen.height = 720;
		PlayerPrefs.Open("prefs.txt");
		Scenes.Register();
		// LoadLevel only queues the index; the first frame builds the scene before any Start or
		// Update runs.
		Application.LoadLevel(0);
		Frames(2 * Step);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			// A missing word (IndexOutOfRangeException), a bad number (FormatException) or an
			// unknown key name (ArgumentException) is reported as not understood; any other
			// exception is not caught here.
			try { Run(line); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("not understood: " + line);
			}
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Carries out one command line (README lists them); the tests play the game through it too.
	/// </summary>
	public static void Run(string line)
	{
		string[] w = line.Split(' ');
		GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
		// For a one-word command such as "send", reading w[1] below throws
		// IndexOutOfRangeException, which Main reports as not understood.
		if (target == null && new[] { "send", "type", "tap", "move" }.Contains(w[0]))
		{
			Console.WriteLine("no active object named " + w[1]);
			return;
		}
		switch (w[0])
		{
			case "wait":
				Frames(float.Parse(w[1]));
				return;
			case "show":
				Show();
				return;
			case "send":
				// With no fourth word no argument is sent; a whole number is sent as int,
				// otherwise the remaining words are joined, so "send X Hit 5" passes 5 and "send X
				// Say a b" passes "a b".
				target.SendMessage(w[2], w.Length < 4 ? null : int.TryParse(w[3], out int n) ? (object)n : string.Join(" ", w.Skip(3)));
				break;
			case "type":
				target.GetComponent<InputField>().text = string.Join(" ", w.Skip(2));
				break;
			case "tap":
				Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position);
				// At 1280×720 the camera gives 72 pixels per unit (360 / 5), so an object 10 units
				// right of the camera lands at x = 10·72 + 640 = 1360 and is refused.
				if (p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height)
				{
					Console.WriteLine(w[1] + " is not on screen");
					return;
				}
				// The button is held for one frame and released before the frame at the end, whose
				// GetMouseButtonUp is then true, so a tap takes two frames.
				Input.mousePosition = p;
				Input.mouseButton = true;
				Host.Frame(Step);
				Input.mouseButton = false;
				break;
			case "fire":
				Input.mouseButton = true;
				Frames(float.Parse(w[1]));
				Input.mouseButton = false;
				break;
			case "key":
				Input.key = Enum.Parse<KeyCode>(w[1]);
				break;
			case "stick":
				Input.axes["Horizontal"] = float.Parse(w[1]);
				Input.axes["Vertical"] = float.Parse(w[2]);
				break;
			case "move":
				target.transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
				break;
			default:
				Console.WriteLine("not understood: " + string.Join(" ", w));
				return;
		}
		Host.Frame(Step);
	}

	static void Frames(float seconds)
	{
		// Seconds are rounded to whole frames, so 0.1 gives 5; the loop stops early once the game
		// quits.
		for (int i = 0; i < Math.Round(seconds / Step) && !Host.quit; i++) Host.Frame(Step);
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevel + " \"" + Host.SceneName(Application.loadedLevel) + "\", timeScale " + Time.timeScale);
		foreach (GameObject go in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
		{
			List<string> s = new List<string> { "  " + go.name };
			if (go.GetComponent<Text>()) s.Add("text \"" + go.GetComponent<Text>().text + "\"");
			if (go.GetComponent<TextMesh>()) s.Add("text \"" + go.GetComponent<TextMesh>().text + "\"");
			if (go.GetComponent<InputField>()) s.Add("input \"" + go.GetComponent<InputField>().text + "\"");
			if (go.GetComponent<Slider>()) s.Add("value " + go.GetComponent<Slider>().value);
			if (go.GetComponent<Button>()) s.Add("interactable " + go.GetComponent<Button>().interactable);
			if (go.GetComponent<Animation>() && go.GetComponent<Animation>().playing != null) s.Add("playing " + go.GetComponent<Animation>().playing);
			if (go.GetComponent<Animator>() && go.GetComponent<Animator>().playing != null) s.Add("playing " + go.GetComponent<Animator>().playing);
			s.Add("at " + go.transform.position);
			Console.WriteLine(string.Join(", ", s));
		}
	}
}
