// Stand-in for the Unity engine's UI (UnityEngine.UI) and UnityEvent: texts, images, sliders and
// buttons as plain state; the host fires their events.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) { listeners.Add(call); }
        public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
    }

    public class Slider : Behaviour
    {
        float max = 1f, current;
        /// (host) Fired when value changes.
        public UnityEvent onValueChanged = new UnityEvent();
        public float maxValue { get { return max; } set { max = value; this.value = current; } }
        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(value, 0f, max);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke();
            }
        }
    }

    public struct SpriteState
    {
        public Sprite disabledSprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public SpriteState spriteState;
        /// (host) A tap, and a finger put down or lifted (the fire buttons' pointer listeners).
        public UnityEvent onClick = new UnityEvent();
        public UnityEvent onPointerDown = new UnityEvent();
        public UnityEvent onPointerUp = new UnityEvent();
    }
}
