using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Events
{
    /// <summary>
    /// As MouseEventSystem, with the T on the object as the event's target.
    /// </summary>
    public class GenericMouseEvent<T> : MouseEventSource where T : Component
    {
        public event UnityAction<T, MouseEventType> MouseEvent;

        protected override void Raise(MouseEventType type)
        {
            if (MouseEvent != null)
            {
                MouseEvent(GetComponent<T>(), type);
            }
        }
    }
}
