// Part of the Unity engine stand-in: stands in for UnityEngine.EventSystems - the event system (nothing is
// ever under the pointer here) and ExecuteEvents, which calls handler interfaces on a target object.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Marks an interface whose methods ExecuteEvents can call.
    /// </summary>
    public interface IEventSystemHandler
    {
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
            currentEventSystem = eventSystem;
        }

        public EventSystem currentEventSystem { get; private set; }
    }

    /// <summary>
    /// The scene's event system; current is the last one enabled.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        private static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

        public static EventSystem current
        {
            get { return enabledSystems.Count == 0 ? null : enabledSystems[enabledSystems.Count - 1]; }
        }

        /// <summary>Nothing is drawn, so nothing is under the pointer.</summary>
        public bool IsPointerOverGameObject()
        {
            return false;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }

        internal static void Forget()
        {
            enabledSystems.Clear();
        }

        private void OnEnable()
        {
            enabledSystems.Remove(this);
            enabledSystems.Add(this);
        }

        private void OnDisable()
        {
            enabledSystems.Remove(this);
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        /// <summary>
        /// Calls functor on every component of target that is a T (and, for a behaviour, is active and
        /// enabled); returns whether any was called. An exception in a handler is logged.
        /// </summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor)
            where T : IEventSystemHandler
        {
            if (target == null)
            {
                return false;
            }
            bool called = false;
            foreach (Component component in target.components.ToArray())
            {
                if (component.destroyed || !(component is T))
                {
                    continue;
                }
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null && !behaviour.isActiveAndEnabled)
                {
                    continue;
                }
                called = true;
                try
                {
                    functor((T)(object)component, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return called;
        }
    }
}
