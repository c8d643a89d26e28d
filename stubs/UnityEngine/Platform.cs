// Stand-in for UnityEngine.Debug, Random, PlayerPrefs, Application, Screen, SystemInfo and Gizmos on a console host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Routes logging, random numbers, preferences, and application, screen and device queries to a
	/// console host. Logs go to standard error, preferences to a text file, and screen and device
	/// values come from fixed fields.
	/// </summary>
	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public enum ScreenOrientation
	{
		LandscapeLeft,
		LandscapeRight
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine("Exception: " + exception);
		}
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		/// <summary>An int in [min, max) (min when max &lt;= min).</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : rng.Next(min, max);
		}

		/// <summary>A float in [min, max].</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static float value
		{
			get { return (float)(rng.Next(0, 16777217) / 16777216.0); }
		}
	}

	/// <summary>Kept in ./PlayerPrefs.txt (one "key\ttype\tvalue" a line), loaded on first use, saved on every Set.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, object>();
					if (File.Exists(FileName))
					{
						foreach (string line in File.ReadAllLines(FileName))
						{
							string[] p = line.Split('\t', 3);
							if (p.Length == 3)
							{
								prefs[Unescape(p[0])] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture) : (object)Unescape(p[2]);
							}
						}
					}
				}
				return prefs;
			}
		}

		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);

		static void Set(string key, object value)
		{
			Prefs[key] = value;
			// Unity writes preferences to disk on Save or at quit. Here every Set rewrites the
			// whole file.
			Save();
		}

		public static void Save()
		{
			if (prefs == null)
			{
				return;
			}
			var lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in prefs)
			{
				string type = kv.Value is int ? "i" : "s";
				lines.Add(Escape(kv.Key) + "\t" + type + "\t" + (kv.Value is string s ? Escape(s) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
			}
			File.WriteAllLines(FileName, lines);
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

		static string Unescape(string s)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else
				{
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}
	}

	public static class Application
	{
		/// <summary>The host may set this to simulate going offline.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void OpenURL(string url)
		{
			// Only logs the address, where Unity opens it in the system's handler.
			Console.Error.WriteLine("OpenURL: " + url);
		}

		/// <summary>Ends the game as the host's quit does (Engine.Quit; Engine.HasQuit turns true).</summary>
		public static void Quit()
		{
			Engine.Quit();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes that the host may change. Unity reports the real display.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public static class SystemInfo
	{
		public static string deviceModel => "PC";
		public static int processorCount => Environment.ProcessorCount;
	}

	/// <summary>Editor-only drawing: compiles, draws nothing.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}
}
