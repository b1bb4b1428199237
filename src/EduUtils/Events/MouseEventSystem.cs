using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Events
{
    /// <summary>
    /// Turns the engine's mouse messages on its object into MouseEvent(gameObject, type).
    /// </summary>
    public class MouseEventSystem : MonoBehaviour
    {
        public event UnityAction<GameObject, MouseEventType> MouseEvent;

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
                MouseEvent(gameObject, type);
            }
        }
    }
}
