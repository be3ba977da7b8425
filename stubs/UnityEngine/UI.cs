// Stand-in for UnityEngine.UI: the UI components the scripts use (Text, Image, Button, Slider,
// InputField) as plain components holding their state; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;

        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
    }

    public class Slider : Selectable
    {
        float min;
        float max = 1f;
        float current;

        public float minValue
        {
            get { return min; }
            set { min = value; this.value = current; }
        }

        public float maxValue
        {
            get { return max; }
            set { max = value; this.value = current; }
        }

        /// <summary>Clamped to minValue..maxValue.</summary>
        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, min, max); }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}
