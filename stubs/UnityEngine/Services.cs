// Stand-in for UnityEngine (Unity engine): engine services. Time (fixed step), Screen, Application, SystemInfo,
// PlayerPrefs (a file in the data folder named by PRIVEFEN_DATA), Debug (console), Input (pointer set by the host),
// Resources (placeholders from the table), SceneManagement, and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Time
	{
		public const float step = 1f / 30f;
		internal static int frames;
		/// <summary>
		/// deltaTime is always the fixed step of one thirtieth of a second here, where Unity
		/// reports the measured length of the last frame.
		/// </summary>
		public static float deltaTime => step;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time => (float)(frames * (double)step);
	}

	public static class Screen
	{
		public static int width { get; set; } = 750;
		public static int height { get; set; } = 1334;
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate { get; set; } = -1;
		public static string version { get; set; } = "1.0.0";
		public static string persistentDataPath => Folder("persistent");
		public static string temporaryCachePath => Folder("cache");
		/// <summary>The data folder: environment variable PRIVEFEN_DATA, else a folder under the temp dir.</summary>
		public static string DataFolder => Environment.GetEnvironmentVariable("PRIVEFEN_DATA") is { Length: > 0 } d ? d : Path.Combine(Path.GetTempPath(), "privefen");
		static string Folder(string n) => Directory.CreateDirectory(Path.Combine(DataFolder, n)).FullName;
		public static readonly List<string> openedURLs = new List<string>();
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
	}

	public static class SystemInfo
	{
		public static string deviceModel => "StandIn";
		public static string operatingSystem => Environment.OSVersion.ToString();
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string File => Path.Combine(Application.DataFolder, "PlayerPrefs.tsv");
		static Dictionary<string, string> P
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, string>();
				if (System.IO.File.Exists(File))
					foreach (var l in System.IO.File.ReadAllLines(File))
					{
						var i = l.IndexOf('\t');
						if (i > 0) prefs[Unescape(l.Substring(0, i))] = Unescape(l.Substring(i + 1));
					}
				return prefs;
			}
		}
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s) => System.Text.RegularExpressions.Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value switch { "t" => "\t", "n" => "\n", "r" => "\r", var c => c });
		internal static void Forget() => prefs = null;
		public static void SetString(string key, string value) => P[key] = value ?? "";
		public static void SetInt(string key, int value) => P[key] = value.ToString();
		public static void SetFloat(string key, float value) => P[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => P.TryGetValue(key, out var v) ? v : defaultValue;
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => P.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue) => P.TryGetValue(key, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
		public static bool HasKey(string key) => P.ContainsKey(key);
		/// <summary>
		/// Values set here reach the file only when Save runs; Unity also writes PlayerPrefs to
		/// storage when the application quits.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Application.DataFolder);
			System.IO.File.WriteAllLines(File, P.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get; set; }
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
	}

	public static class Input
	{
		internal static Vector3 pointer;
		internal static bool pressed, down, up;
		public static Vector3 mousePosition => pointer;
		public static bool multiTouchEnabled { get; set; } = true;
		/// <summary>
		/// Only button 0 can read as pressed, down or up; any other button always gives false in
		/// this stub, unlike Unity, which also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && pressed;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
	}

	public static class Resources
	{
		public static Object Load(string path) => Player.Asset(path, null);
		public static Object Load(string path, Type systemTypeInstance) => Player.Asset(path, systemTypeInstance);
		public static T Load<T>(string path) where T : Object => (T)Player.Asset(path, typeof(T));
		public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
		public static Object[] LoadAll(string path, Type type) => Player.AssetsUnder(path, type);
		public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
		/// <summary>
		/// Each LoadAsync loads its asset during the call itself, where Unity's asynchronous load
		/// finishes over later frames.
		/// </summary>
		public static ResourceRequest LoadAsync(string path) => new ResourceRequest { _asset = Load(path) };
		public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest { _asset = Load(path, type) };
		public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest { _asset = Load<T>(path) };
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
		public static void UnloadAsset(Object assetToUnload) { }
	}

	public class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute(float height) { this.height = height; } }
	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string _name;
		public string name => _name;
	}
	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { _name = Player.sceneName };
		/// <summary>Loads at the end of the current frame, as Unity does.</summary>
		public static void LoadScene(string sceneName) => Player.pendingScene = sceneName;
	}
}

// the game imports UnityEngine.Assertions and uses nothing from it (an internal placeholder type makes the namespace exist)
namespace UnityEngine.Assertions { static class Placeholder { } }
