// The start: does what Unity's player does for the game. It builds the scenes (Scenes.cs), runs
// the frame loop, turns each typed line into a scene load, a click or an animation event, and
// prints what changed on screen, every sound and every Debug.Log line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Host.Printed += Console.WriteLine;
		Dictionary<GameObject, string> screen = Screen();
		Scenes.Boot();
		screen = PrintChanges(screen);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Run(line);
			screen = PrintChanges(screen);
		}
		Host.Quit();
	}

	// One typed line: scene NAME [N], click OBJECT [N], wait SECONDS, or OBJECT METHOD [INT].
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int number = 0;
		bool hasNumber = words.Length > 2 && int.TryParse(words[2], out number);
		if (words[0] == "wait")
		{
			Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			return;
		}
		if (words[0] == "scene")
		{
			if (words[1].StartsWith("Dungeon")) SceneManagerScript.stageNumber = int.Parse(words[1].Substring(7));
			else if (hasNumber) SceneManagerScript.selectNumber = number;
			SceneManager.LoadScene(words[1]);
		}
		else
		{
			string name = words[0] == "click" ? words[1] : words[0];
			GameObject go = GameObject.Find(name);
			if (go == null) Debug.LogError("No active object is named " + name);
			else if (words[0] != "click") go.SendMessage(words.Length > 1 ? words[1] : "", hasNumber ? (object)number : null);
			else
			{
				GameObject target = hasNumber && number < go.transform.childCount ? go.transform.GetChild(number).gameObject : go;
				if (!Host.Click(target)) Console.WriteLine(target.name + " cannot be pressed");
			}
		}
		// A scene that is loaded ends with this frame, and its objects start in the next.
		Host.Frame();
		Host.Frame();
	}

	// What a player sees: each active object with its text, its button state and its animation.
	static Dictionary<GameObject, string> Screen()
	{
		var screen = new Dictionary<GameObject, string>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			var parts = new List<string>();
			Text text = t.GetComponent<Text>();
			if (text != null) parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
			Graphic graphic = t.GetComponent<Graphic>();
			Color c = graphic == null ? Color.white : graphic.color;
			if (c.r < 1 || c.g < 1 || c.b < 1 || c.a < 1)
			{
				string alpha = c.a < 1 ? $"{Math.Max(0, (int)(c.a * 255)):X2}" : "";
				parts.Add($"(colour {(int)(c.r * 255):X2}{(int)(c.g * 255):X2}{(int)(c.b * 255):X2}{alpha})");
			}
			Button button = t.GetComponent<Button>();
			if (button != null) parts.Add(button.enabled && button.interactable ? "[can be pressed]" : "[locked]");
			Animator animator = t.GetComponent<Animator>();
			if (animator != null) parts.AddRange(Host.Shown(animator).Select(b => "<" + b + ">"));
			screen[t.gameObject] = string.Join(" ", parts);
		}
		return screen;
	}

	static Dictionary<GameObject, string> PrintChanges(Dictionary<GameObject, string> before)
	{
		Dictionary<GameObject, string> after = Screen();
		foreach (var shown in after)
		{
			// An empty object is told only where it is the outermost one that appears, or one the
			// scene holds hidden for the game to show.
			string old;
			Transform parent = shown.Key.transform.parent;
			bool told = parent == null || before.ContainsKey(parent.gameObject) || Scenes.BuiltHidden.Contains(shown.Key);
			if (!before.TryGetValue(shown.Key, out old) && (shown.Value != "" || told)) Console.WriteLine("+ " + Path(shown.Key) + " " + shown.Value);
			else if (old != null && old != shown.Value) Console.WriteLine("~ " + Path(shown.Key) + " " + shown.Value);
		}
		foreach (GameObject gone in before.Keys.Where(g => !after.ContainsKey(g)))
		{
			Transform parent = gone.transform.parent;
			if (parent is null || after.ContainsKey(parent.gameObject)) Console.WriteLine("- " + Path(gone) + (gone == null ? " (destroyed)" : ""));
		}
		return after;
	}

	// Copies under one parent are told apart by their child number, as click takes it.
	static string Path(GameObject go)
	{
		Transform parent = go.transform.parent;
		if (parent == null) return go.name;
		int index = Enumerable.Range(0, parent.childCount).First(i => parent.GetChild(i) == go.transform);
		bool copies = Enumerable.Range(0, parent.childCount).Count(i => parent.GetChild(i).name == go.name) > 1;
		return Path(parent.gameObject) + "/" + go.name + (copies ? "[" + index + "]" : "");
	}
}
