// Stand-in for the Unity engine (UnityEngine.UI): controls keep their state; a Button's onClick calls its
// listeners when invoked (the host or a test presses a button with `onClick.Invoke()`).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public partial class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public partial class Slider : Selectable
    {
        private float m_Value;

        public float minValue = 0f;
        public float maxValue = 1f;
        // Kept within minValue..maxValue, as Unity does.
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public partial class Scrollbar : Selectable { }

    public partial class InputField : Selectable
    {
        public string text { get; set; } = "";
    }
}
