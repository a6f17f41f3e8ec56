// Stand-in for the Unity engine: Time, Input, Debug, Application, Screen, PlayerPrefs (persisted under
// Application.persistentDataPath), Resources, SceneManager and Analytics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		/// <summary>
		/// Both clocks advance by Engine.FrameTime once per frame, so realtimeSinceStartup here
		/// counts simulated frames, unlike Unity, where it follows the wall clock.
		/// </summary>
		internal static void Advance()
		{
			unscaledDeltaTime = Engine.FrameTime;
			deltaTime = Engine.FrameTime * timeScale;
			time += deltaTime;
			realtimeSinceStartup += unscaledDeltaTime;
		}
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		static List<Action> queued = new List<Action>();
		static HashSet<string> buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>(), keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
		public static Vector3 mousePosition { get; private set; }

		internal static void Queue(string button, bool down, Vector3 position)
		{
			queued.Add(() => { mousePosition = position; (down ? buttonsDown : buttonsUp).Add(button); });
		}

		internal static void QueueKey(string key)
		{
			queued.Add(() => { keysDown.Add(key); queued.Add(() => keysUp.Add(key)); });
		}

		internal static void BeginFrame()
		{
			buttonsDown.Clear(); buttonsUp.Clear(); keysDown.Clear(); keysUp.Clear();
			List<Action> now = queued;
			queued = new List<Action>();
			now.ForEach(a => a());
		}

		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName); }
		public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key.ToString().ToLowerInvariant()); }
		public static bool GetKeyUp(string name) { return keysUp.Contains(name); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key.ToString().ToLowerInvariant()); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	// Unity's numbers, as PlayerPrefs and the setup buttons store them.
	public enum SystemLanguage
	{
		English = 10, French = 14, German = 15, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23,
		Portuguese = 28, Russian = 30, Spanish = 34, Thai = 36, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
	}

	public static class Application
	{
		/// <summary>
		/// Always Android in this stub, whatever machine runs it, whereas Unity reports the
		/// platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "match3-game");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo culture = CultureInfo.CurrentUICulture;
				switch (culture.TwoLetterISOLanguageName)
				{
					case "en": return SystemLanguage.English;
					case "es": return SystemLanguage.Spanish;
					case "fr": return SystemLanguage.French;
					case "pt": return SystemLanguage.Portuguese;
					case "ru": return SystemLanguage.Russian;
					case "zh": return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
					case "ja": return SystemLanguage.Japanese;
					case "de": return SystemLanguage.German;
					case "it": return SystemLanguage.Italian;
					case "ko": return SystemLanguage.Korean;
					case "th": return SystemLanguage.Thai;
					case "id": case "ms": return SystemLanguage.Indonesian;
				}
				return SystemLanguage.Unknown;
			}
		}

		/// <summary>
		/// Only prints the address; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[open] " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes in this stub; Unity reports the current screen or window size in pixels.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 2160; } }
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return values;
			}
		}

		/// <summary>
		/// Every change is written to the JSON file at once, whereas Unity keeps changes in memory
		/// until PlayerPrefs.Save is called or the application quits.
		/// </summary>
		static void Set(string key, string value)
		{
			Values[key] = value;
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteAll()
		{
			values = new Dictionary<string, string>();
			File.Delete(FilePath);
		}
	}

	public static class Resources
	{
		internal static List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

		public static Object Load(string path, Type systemTypeInstance)
		{
			return assets.Where(a => a.Key == path && systemTypeInstance.IsInstanceOfType(a.Value)).Select(a => a.Value).FirstOrDefault();
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return assets.Where(a => a.Key.StartsWith(path + "/")).Select(a => a.Value).OfType<T>().ToArray();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return Scene(EngineLoop.activeScene); }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			EngineLoop.pendingScene = sceneBuildIndex;
			var op = new AsyncOperation();
			sceneLoaded += Done;
			void Done(Scene s, LoadSceneMode m) { op.isDone = true; sceneLoaded -= Done; }
			return op;
		}

		static Scene Scene(int index) { return new Scene { buildIndex = index, name = index >= 0 ? EngineLoop.scenes[index].name : "" }; }

		internal static void RaiseLoaded(int index)
		{
			if (sceneLoaded != null) sceneLoaded(Scene(index), LoadSceneMode.Single);
		}
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName)
		{
			Console.WriteLine("[analytics] " + customEventName);
			return AnalyticsResult.Ok;
		}
	}
}
