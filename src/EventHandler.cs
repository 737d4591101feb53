using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's message hub. Listeners of an id are called in the order they registered; a listener
/// that adds or removes listeners while an event is dispatched does not disturb that dispatch, and
/// one removed during it is not called afterwards.
/// </summary>
public class EventHandler
{
	#region Private Variables
	private static EventHandler m_ptrInstance;

	private Dictionary<EventId, List<EventListener>> m_pszListeners = new Dictionary<EventId, List<EventListener>>();
	#endregion

	#region Public Functions
	public static EventHandler SharedInstance()
	{
		if (m_ptrInstance == null)
		{
			m_ptrInstance = new EventHandler();
		}
		return m_ptrInstance;
	}

	/// <summary>
	/// A listener already registered for the id is not added twice.
	/// </summary>
	public void AddListener(EventId type, EventListener listener)
	{
		List<EventListener> listeners;
		if (!m_pszListeners.TryGetValue(type, out listeners))
		{
			listeners = new List<EventListener>();
			m_pszListeners[type] = listeners;
		}

		if (!listeners.Contains(listener))
		{
			listeners.Add(listener);
		}
	}

	public void RemoveListener(EventId type, EventListener listener)
	{
		List<EventListener> listeners;
		if (m_pszListeners.TryGetValue(type, out listeners))
		{
			listeners.Remove(listener);
		}
	}

	public void TriggerEvent(EventId type)
	{
		TriggerEvent(type, null);
	}

	public void TriggerEvent(EventId type, object data)
	{
		List<EventListener> listeners;
		if (!m_pszListeners.TryGetValue(type, out listeners))
		{
			return;
		}

		// Dispatches over a copy, so the callbacks may change the registrations.
		foreach (EventListener listener in listeners.ToArray())
		{
			if (listeners.Contains(listener))
			{
				listener.EventHandlerCallBack(type, data);
			}
		}
	}
	#endregion
}
