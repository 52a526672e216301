// Stand-in for Unity's UI components (not Unity's code): Graphic, Text, Image, Button, Slider,
// Toggle and ScrollRect with the state the game reads and writes. Nothing is drawn; Text measures
// a plausible preferred width from its characters.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [field: SerializeField] public Color color { get; set; } = new Color(1, 1, 1, 1);
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;

        public string text { get => m_Text; set => m_Text = value ?? ""; }

        /// <summary>The widest line: wide (CJK, full-width) characters take a font size, others
        /// about half.</summary>
        public float preferredWidth
        {
            get
            {
                float best = 0;
                foreach (string line in m_Text.Split('\n'))
                {
                    float w = 0;
                    foreach (char c in line) w += m_FontSize * (c >= 0x1100 ? 1f : c == ' ' ? 0.3f : 0.55f);
                    best = Math.Max(best, w);
                }
                return best;
            }
        }
    }

    public class Image : MaskableGraphic
    {
        [field: SerializeField] public Sprite sprite { get; set; }
    }

    public class Selectable : UIBehaviour
    {
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [field: SerializeField] public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_MinValue = 0, m_MaxValue = 1, m_Value;

        /// <summary>Kept within the slider's range, 0..1.</summary>
        public float value { get => m_Value; set => m_Value = Math.Max(m_MinValue, Math.Min(m_MaxValue, value)); }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>Setting a new value fires onValueChanged with it.</summary>
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        [field: SerializeField] public RectTransform content { get; set; }
        [field: SerializeField] public bool horizontal { get; set; } = true;

        /// <summary>0 when the content's left edge is at the view's left edge, 1 when its right
        /// edge is at the view's right edge.</summary>
        public float horizontalNormalizedPosition
        {
            get
            {
                float free, offset;
                Measure(out free, out offset);
                return free <= 0 ? 0 : offset / free;
            }
            set
            {
                float free, offset;
                Measure(out free, out offset);
                if (free <= 0) return;
                Vector3 p = content.localPosition;
                content.localPosition = new Vector3(p.x - (value * free - offset), p.y, p.z);
            }
        }

        // free: how much wider the content is than the view; offset: how far the content's left
        // edge lies left of the view's.
        void Measure(out float free, out float offset)
        {
            Rect view = ((RectTransform)transform).rect, box = content.rect;
            float x = box.x;
            for (Transform t = content; t != null && t != transform; t = t.parent) x += t.localPosition.x;
            free = box.width - view.width;
            offset = view.x - x;
        }
    }
}
