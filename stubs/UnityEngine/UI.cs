// Stand-in for UnityEngine.UI: Text, Image, Button, Toggle and ToggleGroup, Slider, Scrollbar, ScrollRect, InputField.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            // Only interactable is checked, while Unity also needs an active, enabled button and
            // the left mouse button.
            if (interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : Selectable
    {
        ToggleGroup toggleGroup;
        bool on;

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                toggleGroup?.toggles.Remove(this);
                toggleGroup = value;
                toggleGroup?.toggles.Add(this);
                isOn = on;
            }
        }

        public bool isOn
        {
            get { return on; }
            set
            {
                // No onValueChanged fires, and false always switches off, while in Unity a group
                // that disallows switch-off keeps one toggle on.
                on = value;
                if (on && toggleGroup != null)
                {
                    toggleGroup.toggles.FindAll(t => t != this).ForEach(t => t.on = false);
                }
            }
        }
    }

    public class Slider : Selectable
    {
        public float minValue;
        public float maxValue = 1;
        float current;
        public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged = new ScrollEvent();
        float current;

        public float value
        {
            get { return current; }
            set
            {
                float next = Mathf.Clamp(value, 0, 1);
                if (next != current)
                {
                    current = next;
                    onValueChanged.Invoke(current);
                }
            }
        }
    }

    public class ScrollRect : MonoBehaviour, IDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public RectTransform content;
        Scrollbar horizontal;

        public Scrollbar horizontalScrollbar
        {
            get { return horizontal; }
            set
            {
                horizontal = value;
                horizontal.onValueChanged.AddListener(v => onValueChanged.Invoke(new Vector2(v, 0)));
            }
        }

        /// <summary>A drag moves the content by the pointer's movement, one screen width a page.</summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (horizontal != null && content != null && content.childCount > 1)
            {
                horizontal.value -= eventData.delta.x / ((content.childCount - 1) * Screen.width);
            }
        }
    }

    public class InputField : Selectable
    {
        public enum InputType { Standard = 0, AutoCorrect = 1, Password = 2 }
        public string text = "";
        public InputType inputType;
        public TouchScreenKeyboardType keyboardType;
        public bool multiLine;

        /// <summary>
        /// Does nothing here, while in Unity it ends editing of the field.
        /// </summary>
        public void DeactivateInputField() { }
    }
}
