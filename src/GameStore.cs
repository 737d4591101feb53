/*
 * Event listener whose setup and handler bodies are empty; Destroy only calls UnRegisterEvents,
 * which does nothing here.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public class GameStore:EventListener
{

	public GameStore ()
	{
	}

	public void Init ()
	{
	}

	public void RegisterEvents ()
	{
	}

	public void UnRegisterEvents ()
	{
	}

	public void Destroy ()
	{
		UnRegisterEvents ();
	}
	
	public void EventHandlerCallBack (EventId type, System.Object data)
	{
	}
}
