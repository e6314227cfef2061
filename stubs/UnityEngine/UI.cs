// Stand-in for Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): texts, images,
// sliders and toggles whose onValueChanged fires when the value changes.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (var call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
    }

    public class Slider : Behaviour
    {
        public class SliderEvent : UnityEvent<float> { }

        float current;
        public SliderEvent onValueChanged { get; } = new SliderEvent();
        public float value
        {
            get { return current; }
            // Any float is stored here, whereas Unity clamps a slider's value to its minValue and
            // maxValue range, 0 to 1 by default, before firing onValueChanged.
            set { if (current == value) return; current = value; onValueChanged.Invoke(value); }
        }
    }

    public class Toggle : Behaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }

        bool on = true;
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();
        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }
}
