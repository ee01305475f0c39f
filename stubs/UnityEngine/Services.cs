// Stand-in for the Unity engine's static services: application and scenes, log, time, input,
// screen, saved values, resources, random numbers, the WWW client, 2D ray casts and the Android
// bridge (a device stand-in that logs each call).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isEditor => false;

		public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-data")).FullName;

		/// <summary>As in Unity, the scene changes at the start of the next frame.</summary>
		public static void LoadLevel(string name) => LoadLevel(Host.SceneIndex(name));
		public static void LoadLevel(int index) => Host.RequestLevel(index);

		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Write(message + "");
		public static void LogWarning(object message) => Write("Warning: " + message);
		public static void LogError(object message) => Write("Error: " + message);

		static void Write(string line)
		{
			line = line.Replace("\n", "\\n");
			Host.Log.Add(line);
			Console.WriteLine(line);
		}
	}

	public static class Time
	{
		internal static double exactTime;
		public static float timeScale = 1;
		public static float time => (float)exactTime;
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }

		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			exactTime += deltaTime;
			unscaledTime += dt;
		}

		internal static void Reset()
		{
			exactTime = 0;
			timeScale = 1;
			deltaTime = unscaledTime = 0;
		}
	}

	public static class Input
	{
		static bool down, up;
		static KeyCode key;
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetKeyDown(KeyCode k) => k != KeyCode.None && k == key;

		internal static void Set(Vector3 position, bool mouseDown, bool mouseUp, KeyCode k)
		{
			mousePosition = position;
			down = mouseDown;
			up = mouseUp;
			key = k;
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	/// <summary>Kept in memory for the run; a missing key reads 0 or "".</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetString(string key, string value) => values[key] = value;
	}

	public static class Resources
	{
		public static Object Load(string path) => Host.Load(path);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>
	/// The engine's HTTP client, done when made. With the setting WWW_ROOT, a URL's host and path
	/// are read under that folder, as this machine's replacement for the servers; without it, a
	/// real GET is tried. Failures are reported in error.
	/// </summary>
	public class WWW
	{
		public string text;
		public string error;
		public Texture2D texture;

		public WWW(string url)
		{
			string root = Environment.GetEnvironmentVariable("WWW_ROOT");
			try
			{
				var uri = new Uri(url);
				byte[] bytes;
				if (!string.IsNullOrEmpty(root))
					bytes = File.ReadAllBytes(Path.Combine(root, uri.Host, uri.AbsolutePath.TrimStart('/')));
				else
					using (var http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
						bytes = http.GetByteArrayAsync(uri).GetAwaiter().GetResult();
				text = Encoding.UTF8.GetString(bytes);
				texture = new Texture2D(0, 0) { name = Path.GetFileName(uri.AbsolutePath) };
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// <summary>Only the zero-direction cast the game makes: the newest enabled box under the point.</summary>
		public static RaycastHit2D Raycast(Vector2 point, Vector2 direction) =>
			new RaycastHit2D { collider = Object.FindObjectsOfType<BoxCollider2D>().LastOrDefault(b => b.enabled && b.Contains(point)) };
	}

	/// <summary>The Android bridge: a device stand-in that logs each call.</summary>
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) : this(className) => Write("new", args);

		internal AndroidJavaObject(string className) => this.className = className;

		public void Call(string method, params object[] args) => Write(method, args);
		public T Call<T>(string method, params object[] args) => Answer<T>(method, args);
		public void CallStatic(string method, params object[] args) => Write(method, args);
		public T CallStatic<T>(string method, params object[] args) => Answer<T>(method, args);
		public T GetStatic<T>(string field) => Answer<T>(field, new object[0]);
		public override string ToString() => className;

		void Write(string member, object[] args) => Debug.Log("Android " + className + "." + member + "(" + string.Join(", ", args) + ")");

		// An object answer is a handle named after the member that gave it.
		T Answer<T>(string member, object[] args)
		{
			Write(member, args);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + member) : default;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
