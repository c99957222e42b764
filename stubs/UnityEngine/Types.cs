// Stand-in of the Unity engine (not Unity's code): values, assets, randomness, resources, the
// system language, logging, animation and audio, with just the members the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// The upper bound is excluded.
		public static int Range(int minInclusive, int maxExclusive)
		{
			return maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Sprite : Object { }

	public class RuntimeAnimatorController : Object { }

	public sealed class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			// Only the name is kept; length, channels, frequency and stream are ignored, whereas
			// Unity builds a clip of that many samples.
			return new AudioClip { name = name };
		}
	}

	// Files under Resources/ beside the program; no art or music is shipped, so a sprite or clip
	// loads as null.
	public static class Resources
	{
		/// <summary>
		/// In this stub the untyped overload looks only for text files, whereas Unity's loads an
		/// asset of any type at that path.
		/// </summary>
		public static Object Load(string path) { return Load<TextAsset>(path); }

		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) != typeof(TextAsset)) return null;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
	}

	public enum SystemLanguage
	{
		English = 10,
		Japanese = 22,
		Unknown = 43,
	}

	public static class Application
	{
		// Read from the system's language setting (LC_ALL, LC_MESSAGES, then LANG).
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = new[] { "LC_ALL", "LC_MESSAGES", "LANG" }
					.Select(Environment.GetEnvironmentVariable).FirstOrDefault(v => !string.IsNullOrEmpty(v)) ?? "";
				if (lang.StartsWith("ja")) return SystemLanguage.Japanese;
				return lang.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}

		public static string persistentDataPath
		{
			get
			{
				return Host.DataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "DungeonBlackjack");
			}
		}
	}

	public static class Debug
	{
		/// <summary>
		/// A null message throws here, whereas Unity logs it as Null.
		/// </summary>
		public static void Log(object message) { Host.Print(message.ToString()); }

		public static void LogError(object message) { Host.Print("Error: " + message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class MultilineAttribute : Attribute { }

	// No animation is played; the parameters that are set are kept.
	public class Animator : Behaviour
	{
		internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public RuntimeAnimatorController runtimeAnimatorController;

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }

		internal override Component CloneFor(GameObject owner)
		{
			var copy = (Animator)base.CloneFor(owner);
			copy.bools = new Dictionary<string, bool>(bools);
			return copy;
		}
	}

	// Says which clip plays.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			if (clip != null) Host.Print("music: " + clip.name);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null) Host.Print("sound: " + clip.name);
		}
	}
}
