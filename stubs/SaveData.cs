// Replacement for the SaveData plug-in (not its code): values are kept in memory until Save
// writes them all to one file under Application.persistentDataPath, which is read back on first
// use after a restart.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class SaveData
{
	static Dictionary<string, string> values;

	static string FilePath { get { return Path.Combine(Application.persistentDataPath, "SaveData.json"); } }

	static Dictionary<string, string> Values
	{
		get
		{
			if (values == null)
			{
				values = File.Exists(FilePath)
					? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
					: new Dictionary<string, string>();
			}
			return values;
		}
	}

	public static void SetList<T>(string key, List<T> list) { Values[key] = JsonSerializer.Serialize(list); }

	public static List<T> GetList<T>(string key, List<T> defaultValue)
	{
		string json;
		return Values.TryGetValue(key, out json) ? JsonSerializer.Deserialize<List<T>>(json) : defaultValue;
	}

	public static void SetInt(string key, int value) { Values[key] = value.ToString(); }

	public static int GetInt(string key, int defaultValue)
	{
		string text;
		return Values.TryGetValue(key, out text) ? int.Parse(text) : defaultValue;
	}

	public static void Save()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
	}

	internal static void Forget() { values = null; }
}
