using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Turns the engine's mouse messages on its object into mouse events: enter and exit only while
    /// MouseEventProccessor captures mouse moves.
    /// </summary>
    public abstract class MouseEventSource : MonoBehaviour
    {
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

        protected abstract void Raise(MouseEventType type);
    }
}
