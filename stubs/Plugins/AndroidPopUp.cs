// Stand-in for the Android native popups: a popup stays open until the phone answers it, then dispatches "complete".
using System;
using UnityEngine;

public enum AndroidDialogResult { OK, CANCEL }

public class AndroidPopUp : EventDispatcher
{
	public static AndroidPopUp Current { get; private set; }

	protected static T Open<T>(string title, string message) where T : AndroidPopUp
	{
		T popup = new GameObject(typeof(T).Name).AddComponent<T>();
		Console.WriteLine("[popup] " + title + ": " + message);
		Current = popup;
		return popup;
	}

	public void Answer(AndroidDialogResult result)
	{
		if (Current == this)
			Current = null;
		Console.WriteLine("[popup] answer " + result);
		OnAnswer(result);
		dispatch("complete", (int)result);
		Destroy(gameObject);
	}

	protected virtual void OnAnswer(AndroidDialogResult result) { }

	void OnDestroy()
	{
		if (Current == this)
			Current = null;
	}
}

public class AndroidDialog : AndroidPopUp
{
	public static AndroidDialog Create(string title, string message)
	{
		return Open<AndroidDialog>(title, message);
	}
}

public class AndroidRateUsPopUp : AndroidPopUp
{
	string m_url;

	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		AndroidRateUsPopUp popup = Open<AndroidRateUsPopUp>(title, message);
		popup.m_url = url;
		return popup;
	}

	protected override void OnAnswer(AndroidDialogResult result)
	{
		if (result == AndroidDialogResult.OK)
			Application.OpenURL(m_url);
	}
}
