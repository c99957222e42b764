// Shared by the tests: a fresh run of the game, started as the start (example/) starts it.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
	protected readonly List<string> printed = new List<string>();
	readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());

	protected Game()
	{
		Environment.SetEnvironmentVariable("LC_ALL", "en_US.UTF-8");
		Host.DataPath = data;
		Host.Printed += printed.Add;
		Start();
	}

	// A new run of the program: everything goes, saved data is read anew.
	protected void Start()
	{
		Host.Reset();
		Scenes.Boot();
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) Program.Run(line);
	}

	protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	protected static string TextOf(string name) { return Find<Text>(name).text; }

	protected static PlayerScript Player { get { return Find<PlayerScript>("Player"); } }

	public void Dispose()
	{
		Host.Printed -= printed.Add;
		Host.Reset();
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}
}
