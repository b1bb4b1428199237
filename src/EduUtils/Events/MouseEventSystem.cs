using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Events
{
    /// <summary>
    /// Mouse events with the object itself as the target.
    /// </summary>
    public class MouseEventSystem : MouseEventSource
    {
        public event UnityAction<GameObject, MouseEventType> MouseEvent;

        protected override void Raise(MouseEventType type)
        {
            if (MouseEvent != null)
            {
                MouseEvent(gameObject, type);
            }
        }
    }
}
