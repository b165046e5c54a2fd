// Stand-in for the Unity engine's runtime services: Time, Screen, Application, Debug, Gizmos, Resources.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>deltaTime is the frame time times timeScale (fixedDeltaTime inside FixedUpdate); time and fixedTime add up scaled time.</summary>
	public static class Time
	{
		internal static double s_time, s_fixedTime;
		static float s_deltaTime, s_timeScale = 1f;

		internal static void Advance(float deltaTime)
		{
			s_deltaTime = deltaTime * s_timeScale;
			s_time += s_deltaTime;
		}
		public static float deltaTime => World.s_inFixed ? fixedDeltaTime : s_deltaTime;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time => World.s_inFixed ? (float)s_fixedTime : (float)s_time;
		public static float fixedTime => (float)s_fixedTime;
		public static float timeScale
		{
			get => s_timeScale;
			set => s_timeScale = value < 0f || float.IsNaN(value) ? 0f : value;
		}
	}

	/// <summary>A fixed portrait phone screen.</summary>
	public static class Screen
	{
		public static int width => 720;
		public static int height => 1280;
	}

	public static class Application
	{
		public static bool isPlaying => true;
		public static void OpenURL(string url) => Console.WriteLine("[phone] open url " + url);
		public static void Quit()
		{
			Console.WriteLine("[phone] quit");
			EngineHost.HasQuit = true;
		}
	}

	/// <summary>Log lines go to the error stream, apart from what the phone shows.</summary>
	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine("[log] " + message);
		public static void LogWarning(object message) => Console.Error.WriteLine("[warning] " + message);
		public static void LogError(object message) => Console.Error.WriteLine("[error] " + message);
	}

	/// <summary>Nothing is drawn.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	/// <summary>Registered prefabs by path; a blank clip for Audio/ and Music/, a blank material for Materials/ (one asset per path); else null.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();
		public static Object Load(string path)
		{
			if (World.s_prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
			if (s_assets.TryGetValue(path, out Object asset)) return asset;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (path.StartsWith("Audio/") || path.StartsWith("Music/")) asset = new AudioClip { name = name };
			else if (path.StartsWith("Materials/")) asset = new Material { name = name };
			else return null;
			return s_assets[path] = asset;
		}
		public static T Load<T>(string path) where T : Object => Load(path) as T;
	}
}
