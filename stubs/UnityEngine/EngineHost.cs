// Stand-in for the Unity player's own entry points: the host loads the scene, runs frames and sets the input here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>
		/// Destroys every live object that is not DontDestroyOnLoad, then runs build (nothing wakes inside it),
		/// then wakes the scene's components in creation order. Starts come before the first Update: first
		/// the components code created while the scene woke, then the scene's own, each in creation order.
		/// </summary>
		public static void LoadScene(Action build) => World.LoadScene(build);
		/// <summary>The tree leaves the live world (never wakes or updates, unseen by Find); Resources.Load(path) returns it.</summary>
		public static void RegisterPrefab(string path, GameObject prefab) => World.RegisterPrefab(path, prefab);
		/// <summary>The clip SetTrigger(trigger) plays on that animator: (time, method) events sent by name to the object's scripts.</summary>
		public static void SetClip(Animator animator, string trigger, params (float time, string method)[] events)
		{
			var clip = ((float time, string method)[])events.Clone();
			Array.Sort(clip, (a, b) => a.time.CompareTo(b.time));
			animator.m_clips[trigger] = clip;
		}
		/// <summary>One frame of deltaTime unscaled seconds.</summary>
		public static void Frame(float deltaTime) => World.Frame(deltaTime);
		/// <summary>The touches the host sets before a frame.</summary>
		public static List<Touch> Touches = new List<Touch>();
		/// <summary>The key is down for the next frame only.</summary>
		public static void PressKey(KeyCode key) => Input.Press(key);
		/// <summary>Set by Application.Quit.</summary>
		public static bool HasQuit { get; set; }
		/// <summary>PlayerPrefs forgets what it holds and reads its file ($PLAYERPREFS_PATH, else ~/.playerprefs) afresh on next use.</summary>
		public static void ReloadPrefs() => PlayerPrefs.Reload();
		/// <summary>The live objects (not prefabs, not destroyed), in creation order.</summary>
		public static IEnumerable<GameObject> Objects => World.LiveObjects();
		/// <summary>Destroys every live object, DontDestroyOnLoad ones too, forgets prefabs, pending Invokes and input, resets timeScale and HasQuit.</summary>
		public static void Clear()
		{
			World.Clear();
			Touches.Clear();
			Input.Reset();
			Time.timeScale = 1f;
			HasQuit = false;
		}
	}
}
