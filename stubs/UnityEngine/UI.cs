// Stand-in for UnityEngine.UI's Button (engine stub: the host invokes onClick, no input device).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public bool interactable = true;

        public ButtonClickedEvent onClick => m_OnClick;
    }
}
