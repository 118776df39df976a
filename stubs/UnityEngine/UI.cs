// Stand-in for the Unity engine (not the engine itself): the UI widgets the scripts use, holding
// their values, and UnityEvent for their events (shared/ENGINE.md).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (var call in calls.ToArray()) call(arg0); }
    }
}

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
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Slider : Selectable
    {
        public float minValue, maxValue = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        private float _value;

        // A new value, kept within the range, fires onValueChanged.
        public float value
        {
            get { return _value; }
            set
            {
                value = Mathf.Clamp(value, minValue, maxValue);
                if (_value == value)
                    return;
                _value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        private bool _isOn;

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value)
                    return;
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public List<OptionData> options = new List<OptionData>();
        public Text captionText;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        private int _value;

        // A new choice shows its option's text in the caption and fires onValueChanged.
        public int value
        {
            get { return _value; }
            set
            {
                // With no options, Clamp(3, 0, -1) gives -1, which this stub stores and sends to
                // listeners; Unity's Dropdown ignores a new value while there are no options.
                value = Mathf.Clamp(value, 0, options.Count - 1);
                if (_value == value)
                    return;
                _value = value;
                RefreshShownValue();
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>
        /// Unity clamps the index into the option list and sets an empty caption when there are no
        /// options; this stub indexes the list with the stored value unclamped and leaves the
        /// caption as it was.
        /// </summary>
        public void RefreshShownValue()
        {
            if (captionText != null && options.Count > 0)
                captionText.text = options[_value].text;
        }
    }
}
