// Stand-in for the Android plugin's event dispatcher: listeners by event name, each called with a CEvent.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEvent
{
	public object dispatcher;
	public object data;
}

public class EventDispatcher : MonoBehaviour
{
	readonly Dictionary<string, List<Action<CEvent>>> m_listeners = new Dictionary<string, List<Action<CEvent>>>();

	public void addEventListener(string name, Action<CEvent> handler)
	{
		List<Action<CEvent>> list;
		if (!m_listeners.TryGetValue(name, out list))
			m_listeners[name] = list = new List<Action<CEvent>>();
		list.Add(handler);
	}

	public void removeEventListener(string name, Action<CEvent> handler)
	{
		List<Action<CEvent>> list;
		if (m_listeners.TryGetValue(name, out list))
			list.Remove(handler);
	}

	public void dispatch(string name, object data = null)
	{
		List<Action<CEvent>> list;
		if (!m_listeners.TryGetValue(name, out list))
			return;
		CEvent e = new CEvent { dispatcher = this, data = data };
		// A copy, as handlers may unhook themselves.
		foreach (Action<CEvent> handler in list.ToArray())
			handler(e);
	}
}
