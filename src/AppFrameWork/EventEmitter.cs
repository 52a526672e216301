/*
 * MonoBehaviour base whose on, off and emit only forward to App.EventManager, so subscribers and
 * emitters meet in that shared registry by event name rather than on this object.
 */
using UnityEngine;
using AppFrameWork;

namespace AppFrameWork
{
	public class EventEmitter : MonoBehaviour
	{


		public void on(string eventStr, EventListenerDelegate listener)
		{
			AppFrameWork.App.EventManager.on(eventStr, listener);
		}
		public void off(string eventStr, EventListenerDelegate listener)
		{
			AppFrameWork.App.EventManager.off(eventStr, listener);
		}

		public void emit(string eventStr, object eventParams = null)
		{
			AppFrameWork.App.EventManager.emit(eventStr, eventParams);
		}
    }
}
