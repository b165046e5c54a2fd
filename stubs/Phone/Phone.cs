// Stands in for the Unity player on a phone: loads the scene, runs frames at 60 a second, plays touches and keys.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Phone
{
	private const float c_frameTime = 1f / 60f;
	private TouchPhase? m_hold; // the held touch's phase for the next frame, null when none

	public Phone()
	{
		EngineHost.LoadScene(Scene.Build);
	}

	public bool HasQuit { get { return EngineHost.HasQuit; } }

	public void Wait(float seconds)
	{
		for (int i = Mathf.RoundToInt(seconds / c_frameTime); i > 0 && !HasQuit; i--)
		{
			Frame(null);
		}
	}

	/// <summary>
	/// Touches the object's centre as the GUI camera sees it for a frame, lifts it the next, then runs
	/// one more frame (a button clicks on the frame after the lift).
	/// </summary>
	public void Tap(string name)
	{
		Vector2 point = ScreenPoint(Find(name).transform.position);
		Frame(NewTouch(point, TouchPhase.Began, 1));
		Frame(NewTouch(point, TouchPhase.Ended, 1));
		Frame(null);
	}

	/// <summary>
	/// The touch goes down on the next frame, at the top of the screen where no button lies.
	/// </summary>
	public void Hold()
	{
		m_hold = TouchPhase.Began;
	}

	public void Release()
	{
		if (m_hold != null) m_hold = TouchPhase.Ended;
	}

	public void Key(string keyName)
	{
		EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), keyName, true));
		Frame(null);
	}

	public void Answer(string result)
	{
		if (AndroidPopUp.Current == null) throw new InvalidOperationException("no popup is open");
		AndroidPopUp.Current.Answer((AndroidDialogResult)Enum.Parse(typeof(AndroidDialogResult), result, true));
		Frame(null);
	}

	/// <summary>
	/// One line for each active text (path and text) and each active button or checkbox (path).
	/// </summary>
	public string Show()
	{
		List<string> lines = new List<string>();
		foreach (GameObject go in EngineHost.Objects.Where(o => o.activeInHierarchy))
		{
			TextMesh text = go.GetComponent<TextMesh>();
			if (text != null) lines.Add("text " + PathOf(go) + " \"" + text.text + "\"");
			if (go.GetComponent<OTSpriteButton>() != null || go.GetComponent<OTSpriteCheckbox>() != null) lines.Add("button " + PathOf(go));
		}
		return string.Join(Environment.NewLine, lines);
	}

	private void Frame(Touch? tap)
	{
		EngineHost.Touches.Clear();
		if (tap != null) EngineHost.Touches.Add(tap.Value);
		if (m_hold != null)
		{
			EngineHost.Touches.Add(NewTouch(new Vector2(Screen.width / 2f, Screen.height * 0.98f), m_hold.Value, 0));
			m_hold = m_hold == TouchPhase.Ended ? (TouchPhase?)null : TouchPhase.Stationary;
		}
		EngineHost.Frame(c_frameTime);
	}

	private static Touch NewTouch(Vector2 position, TouchPhase phase, int finger)
	{
		return new Touch { position = position, phase = phase, fingerId = finger };
	}

	/// <summary>
	/// The active object whose path is NAME or ends with "/NAME"; it must be the only one.
	/// </summary>
	private static GameObject Find(string name)
	{
		List<GameObject> found = EngineHost.Objects.Where(o => o.activeInHierarchy && ("/" + PathOf(o)).EndsWith("/" + name)).ToList();
		if (found.Count != 1) throw new ArgumentException((found.Count == 0 ? "no active object " : "more than one active object ") + name);
		return found[0];
	}

	private static string PathOf(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}

	/// <summary>
	/// Where the GUI camera shows a world point on the screen.
	/// </summary>
	private static Vector2 ScreenPoint(Vector3 world)
	{
		Vector3 point = OTCameras.INSTANCE.GUICamera.camera.WorldToScreenPoint(world);
		return new Vector2(point.x, point.y);
	}
}
