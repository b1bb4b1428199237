using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Events
{
    /// <summary>
    /// As MouseEventSystem, with the T on the object as the event's target.
    /// </summary>
    public class GenericMouseEvent<T> : MonoBehaviour where T : Component
    {
        public event UnityAction<T, MouseEventType> MouseEvent;

        private void OnMouseDown()
        {
            Raise(MouseEventType.MouseDown);
        }

        private void OnMouseUpAsButton()
        {
            Raise(MouseEventType.MouseUpAsButton);
            Raise(MouseEventType.CLICK);
        }

        private void OnMouseEnter()
        {
            if (MouseEventProccessor.Instance.captureMouseMouveEvents)
            {
                Raise(MouseEventType.ENTER);
            }
        }

        private void OnMouseExit()
        {
            if (MouseEventProccessor.Instance.captureMouseMouveEvents)
            {
                Raise(MouseEventType.EXIT);
            }
        }

        private void Raise(MouseEventType type)
        {
            if (MouseEvent != null)
            {
                MouseEvent(GetComponent<T>(), type);
            }
        }
    }
}
