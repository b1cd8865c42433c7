// Stand-in of the Unity engine's UI (not Unity): the widgets the scripts use, with no rendering or layout engine.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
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
        public float fillAmount = 1;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A user's click: it reaches the button only when it is active in the hierarchy, enabled and interactable.</summary>
        public bool Click()
        {
            if (!isActiveAndEnabled || !interactable) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool _isOn = true;
        public bool isOn
        {
            get => _isOn;
            set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string _text = "";
        public string text
        {
            get => _text;
            set { value = value ?? ""; if (_text == value) return; _text = value; onValueChanged.Invoke(value); }
        }
    }

    public class Dropdown : Selectable
    {
        public Text captionText;
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged = new ScrollEvent();
        float _value;
        public float value
        {
            get => _value;
            // No clamping here, while Unity keeps a scrollbar's value between 0 and 1.
            set { if (_value == value) return; _value = value; onValueChanged.Invoke(value); }
        }
    }

    public class GridLayoutGroup : Behaviour
    {
        public enum Constraint { Flexible, FixedColumnCount }
        public Constraint constraint;
        public Vector2 cellSize = new Vector2(100, 100);
    }

    public static class LayoutUtility
    {
        /// <summary>
        /// Gives the rect's set height, while Unity works out the preferred height from the layout
        /// components.
        /// </summary>
        public static float GetPreferredHeight(RectTransform rect) => rect.sizeDelta.y;
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Empty here, while Unity rebuilds the layout at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
