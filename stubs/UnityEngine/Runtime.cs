// Stand-in for Unity's runtime services: Debug, Time, Application, SceneManager, PlayerPrefs,
// Resources, Input, Screen, QualitySettings, SystemInfo, Cursor and the serialization attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float h) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int a, int b) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } public AddComponentMenu(string m, int order) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Engine.ReportException(e); }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
	}

	// One frame is a fixed step of game time, scaled by timeScale.
	public static class Time
	{
		public const float FrameStep = 0.02f;
		public static float time, deltaTime, unscaledTime, timeScale = 1f, fixedDeltaTime = 0.02f;
		public static int frameCount;
		internal static float levelLoadTime, fixedAccumulator;
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		/// <summary>
		/// Both values count fixed 0.02 steps per frame, unlike Unity, which reads the real clock.
		/// </summary>
		public static float unscaledDeltaTime { get { return FrameStep; } }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static float fixedTime;

		internal static void Reset() { time = deltaTime = unscaledTime = fixedTime = levelLoadTime = fixedAccumulator = 0; timeScale = 1; fixedDeltaTime = 0.02f; frameCount = 0; }
		internal static void Advance()
		{
			frameCount++;
			unscaledTime += FrameStep;
			deltaTime = FrameStep * timeScale;
			time += deltaTime;
		}
		internal static int FixedSteps()
		{
			fixedAccumulator += deltaTime;
			int n = 0;
			while (fixedDeltaTime > 0 && fixedAccumulator >= fixedDeltaTime - 1e-6f) { fixedAccumulator -= fixedDeltaTime; n++; fixedTime += fixedDeltaTime; }
			return n;
		}
	}

	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer, WebGLPlayer, WindowsEditor, OSXEditor, WP8Player, BlackBerryPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>The data folder, from the setting GAME_DATA_DIR (default ./data).</summary>
		public static string persistentDataPath {
			get {
				// Unlike Unity, which uses a per-platform user folder, this path comes from the
				// environment and the folder is created on every read.
				string dir = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static string dataPath { get { return persistentDataPath; } }
		public static string temporaryCachePath { get { return persistentDataPath; } }
		/// <summary>
		/// These are fixed values, whatever the host is.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isMobilePlatform { get { return false; } }
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string version = "1.0";
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		/// <summary>
		/// Unlike Unity, which closes the player, this only prints, and the process keeps running.
		/// </summary>
		public static void Quit() { Console.WriteLine("Application.Quit"); }
		public static int loadedLevel { get { return Engine.activeSceneIndex; } }
		public static string loadedLevelName { get { return Engine.activeScene; } }
		public static void LoadLevel(string name) { Engine.RequestScene(name, false); }
		public static void LoadLevel(int index) { Engine.RequestScene(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestScene(name, true); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestScene(index); }
	}

	/// <summary>Key/value settings kept in PlayerPrefs.txt in the data folder.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values {
			get {
				if (values == null || loadedFrom != FilePath) Reload();
				return values;
			}
		}

		internal static void Reload()
		{
			values = new Dictionary<string, object>();
			loadedFrom = FilePath;
			if (!File.Exists(loadedFrom)) return;
			foreach (string line in File.ReadAllLines(loadedFrom)) {
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
				values[key] = p[0] == "i" ? (object)int.Parse(v) : p[0] == "f" ? (object)float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : v;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t"
				+ Uri.EscapeDataString(kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString())));
		}

		/// <summary>
		/// Every change rewrites the whole file at once, unlike Unity, which writes on Save or on
		/// quit.
		/// </summary>
		static void Set(string key, object v) { Values[key] = v; Save(); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string def) { return Values.TryGetValue(key, out object v) && v is string ? (string)v : def; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int def) { return Values.TryGetValue(key, out object v) && v is int ? (int)v : def; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float def) { return Values.TryGetValue(key, out object v) && v is float ? (float)v : def; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	/// <summary>
	/// Assets by name: what the player registers (prefabs, textures, other assets), and for any
	/// other name of a Material, Texture or Sprite a blank placeholder of that name.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Func<Object>> makers = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static void Add(string name, Func<Object> make) { makers[name] = make; loaded.Remove(name); }
		public static void AddPrefab(string name, Func<GameObject> build) { Add(name, () => Engine.BuildPrefab(build)); }
		internal static void Reset() { makers.Clear(); loaded.Clear(); }

		/// <summary>
		/// With no type given, a name that has no maker gives a blank Material, unlike Unity, which
		/// returns null for an asset it can't find.
		/// </summary>
		public static Object Load(string name) { return Load(name, typeof(Material)); }
		public static T Load<T>(string name) where T : Object { return Load(name, typeof(T)) as T; }
		public static Object Load(string name, Type type)
		{
			if (loaded.TryGetValue(name, out Object o) && o) return o;
			if (makers.TryGetValue(name, out Func<Object> make)) return loaded[name] = make();
			Object blank = null;
			if (type == typeof(Sprite)) blank = new Sprite();
			else if (typeof(Texture).IsAssignableFrom(type)) blank = new Texture2D(2, 2);
			else if (type == typeof(Material)) blank = new Material((Shader)null);
			if (blank != null) { blank.name = name; loaded[name] = blank; }
			return blank;
		}
		/// <summary>
		/// The path is ignored: this returns every cached object of type T, not the assets under a
		/// folder.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object { return loaded.Values.OfType<T>().ToArray(); }
		public static void UnloadUnusedAssets() { }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static int sleepTimeout;
		public static ScreenOrientation orientation;
		public static bool fullScreen;
		public static float dpi = 96;
		public static bool autorotateToPortrait, autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortraitUpsideDown;
	}

	public static class QualitySettings
	{
		static int level = 0;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int l) { level = l; }
		public static void SetQualityLevel(int l, bool applyExpensive) { level = l; }
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static float shadowDistance = 50;
		public static int antiAliasing;
	}

	public enum GraphicsDeviceType { Null }
	public static class SystemInfo
	{
		public static string deviceModel { get { return "stand-in"; } }
		public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
		public static string graphicsDeviceName { get { return "none"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static GraphicsDeviceType graphicsDeviceType { get { return GraphicsDeviceType.Null; } }
		public static int systemMemorySize { get { return 1024; } }
	}

	public enum CursorLockMode { None, Locked, Confined }
	public static class Cursor
	{
		public static CursorLockMode lockState;
		public static bool visible = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
		public bool IsValid() { return name != null; }
	}
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static void LoadScene(string name) { Engine.RequestScene(name, false); }
		public static void LoadScene(int index) { Engine.RequestScene(index); }
		/// <summary>
		/// The mode is ignored, so an Additive load replaces the scene as a Single load does.
		/// </summary>
		public static void LoadScene(string name, LoadSceneMode mode) { LoadScene(name); }
		public static AsyncOperation LoadSceneAsync(string name) { return Engine.RequestScene(name, true); }
		public static AsyncOperation LoadSceneAsync(int index) { return Engine.RequestScene(index); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene, buildIndex = Engine.activeSceneIndex }; }
		public static int sceneCountInBuildSettings { get { return Engine.SceneNames.Count(); } }
	}
}
