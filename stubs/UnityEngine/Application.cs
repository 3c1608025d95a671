// Stand-in for Unity's player services: Application (an Android player with no device behind it),
// Time (simulated by EngineLoop), Debug (the console), Screen, Input (only what the host gives),
// Handheld and Resources (data files shipped in Resources/, and what the host adds).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		// Every line logged through Debug, for the host to read.
		public static event LogCallback logMessageReceived;

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; }
		public static string dataPath { get { return Folder("Data"); } }
		public static string persistentDataPath { get { return Folder("persistent"); } }
		public static string temporaryCachePath { get { return Folder("cache"); } }

		static string Folder(string name)
		{
			string path = Path.Combine(Directory.GetCurrentDirectory(), name);
			Directory.CreateDirectory(path);
			return path;
		}

		// Stops the frame loop; the process that hosts the player goes on.
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineLoop.Quit();
		}

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
		public static void LoadLevel(int index) { Debug.Log("Application.LoadLevel " + index); }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			Debug.Log("Application.LoadLevelAsync " + index);
			return new AsyncOperation();
		}

		internal static void Log(string text, LogType type)
		{
			Console.WriteLine(text);
			LogCallback handler = logMessageReceived;
			if (handler != null) handler(text, string.Empty, type);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Application.Log(message == null ? "Null" : message.ToString(), LogType.Log); }
		public static void LogWarning(object message) { Application.Log(message == null ? "Null" : message.ToString(), LogType.Warning); }
		public static void LogError(object message) { Application.Log(message == null ? "Null" : message.ToString(), LogType.Error); }
		public static void LogException(Exception exception) { Application.Log(exception.ToString(), LogType.Exception); }
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; }

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}

		internal static void Advance(float frame)
		{
			frameCount++;
			deltaTime = frame * timeScale;
			time += deltaTime;
		}

		static Time() { Reset(); }
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }

		static Screen()
		{
			width = 720;
			height = 1280;
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		static readonly List<KeyCode> s_keysUp = new List<KeyCode>();
		static readonly List<KeyCode> s_nextUp = new List<KeyCode>();
		static Vector3 s_pointer;
		static bool s_pointerDown;

		// Host side: a key pressed and let go during the next frame.
		public static void PressKey(KeyCode key) { s_nextUp.Add(key); }

		// Host side: a finger (or the mouse button) held down at a screen position, or let go.
		public static void Touch(Vector3 screenPosition, bool down)
		{
			s_pointer = screenPosition;
			s_pointerDown = down;
		}

		public static bool GetKeyUp(KeyCode key) { return s_keysUp.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && s_pointerDown; }
		public static Vector3 mousePosition { get { return s_pointer; } }

		internal static void EndFrame()
		{
			s_keysUp.Clear();
			s_keysUp.AddRange(s_nextUp);
			s_nextUp.Clear();
		}

		internal static void Reset()
		{
			s_keysUp.Clear();
			s_nextUp.Clear();
			s_pointerDown = false;
		}
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();
		static readonly HashSet<string> s_missing = new HashSet<string>();

		// Host side: makes an object loadable under a path. A GameObject becomes a prefab: it leaves
		// the scene, and components added to it later are not woken until it is instantiated.
		public static void Add(string path, Object asset)
		{
			s_assets[path] = asset;
			if (asset is GameObject) EngineLoop.MakeAsset((GameObject)asset);
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			Object asset;
			if (!s_assets.TryGetValue(path, out asset)) asset = LoadFile(path);
			if (asset != null && type.IsInstanceOfType(asset)) return asset;
			if (s_missing.Add(path)) Debug.LogWarning("Resources.Load: no asset at " + path + " in this run");
			return null;
		}

		static Object LoadFile(string path)
		{
			string root = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(root + ".png")) return Texture2D.FromPng(File.ReadAllBytes(root + ".png"), path);
			foreach (string ext in new string[] { ".bytes", ".txt" })
				if (File.Exists(root + ext)) return new TextAsset(File.ReadAllBytes(root + ext), path);
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_bytes;

		public TextAsset(byte[] bytes, string name)
		{
			m_bytes = bytes;
			this.name = name;
		}

		public byte[] bytes { get { return m_bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes); } }
	}
}
