using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the start does: the start's own scene builders and command lines, on the host's frames.
/// </summary>
static class Play
{
	public static StringWriter log;

	// Resets PlayerPrefs, time and input, sets the given prefs, loads the scene and runs its first frames.
	public static void Load(int index, params (string key, object value)[] prefs)
	{
		System.Console.SetOut(log = new StringWriter());
		Screen.width = 1280;
		Screen.height = 720;
		Scenes.Register();
		PlayerPrefs.DeleteAll();
		foreach ((string key, object value) in prefs)
			if (value is int) PlayerPrefs.SetInt(key, (int)value);
			else PlayerPrefs.SetString(key, (string)value);
		Time.timeScale = 1;
		Input.axes.Clear();
		Host.quit = false;
		Application.LoadLevel(index);
		Run(0.04f);
	}

	public static void Cmd(string line) { Program.Run(line); }

	public static void Run(float seconds)
	{
		for (int i = 0; i < System.Math.Round(seconds / 0.02f); i++) Host.Frame(0.02f);
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static bool Shown(string name) { return Find(name) != null; }

	public static string Text(string name) { return Find(name).GetComponent<Text>().text; }

	public static float Y(string name) { return Find(name).transform.position.y; }

	public static int Count(string name) { return ((GameObject[])Object.FindObjectsOfType(typeof(GameObject))).Count(g => g.name == name); }

	public static int Logged(string line) { return log.ToString().Split('\n').Count(l => l.Trim() == line); }

	public static T Get<T>() where T : Object { return Object.FindObjectOfType<T>(); }
}
