/*
 * Contract for objects that register for events and receive each EventId with an untyped payload.
 */
using UnityEngine;

public interface EventListener
{
    void RegisterEvents();
    void UnRegisterEvents();

    void EventHandlerCallBack(EventId type, object data);
}
