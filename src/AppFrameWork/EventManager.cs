/*
 * Name-keyed publish/subscribe hub: each event name maps to an EventListener that wraps a
 * multicast delegate, and emit calls every handler for that name synchronously with one parameter
 * object. Instance creates a shared manager on first access.
 */
using System.Collections.Generic;
using UnityEngine;


namespace AppFrameWork
{
    public class EventListener
    {
        public event EventListenerDelegate onEvent;

        public void onExcute(object eventParams = null)
        {
            if (onEvent != null)
            {
                onEvent(eventParams);
            }
        }

    }

    public class EventManager
    {
		private static EventManager _instance;
		public static EventManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new EventManager();
				}
				return _instance;
			}
		}

		protected Dictionary<string, EventListener> eventListenerDict;

        public EventManager()
        {
            this.eventListenerDict = new Dictionary<string, EventListener>();
        }

        public void on(string eventStr, EventListenerDelegate listener)
        {
            if (!eventListenerDict.ContainsKey(eventStr))
            {
                eventListenerDict.Add(eventStr, new EventListener());
            }

            // Adding the same listener twice subscribes it twice, so emit then calls it twice and
            // off must run twice to remove it.
            eventListenerDict[eventStr].onEvent += listener;
        }
        public void off(string eventStr, EventListenerDelegate listener)
        {
            if (!eventListenerDict.ContainsKey(eventStr))
            {
                return;
            }
            // Removing the last handler keeps the name's entry with a null delegate; the null
            // check in onExcute turns later emits into a no-op.
            eventListenerDict[eventStr].onEvent -= listener;
        }

        public void emit(string eventStr, object eventParams = null)
        {
            if (!eventListenerDict.ContainsKey(eventStr))
            {
                return;
            }

            var eventListener = eventListenerDict[eventStr];
            if (eventListener != null)
            {
                eventListener.onExcute(eventParams);
            }
        }

        public void offAll()
        {
            eventListenerDict.Clear();
        }
    }
}
