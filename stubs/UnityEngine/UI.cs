// Stand-in for UnityEngine.UI: the UI components the scripts use (Text, Image, Button, Slider,
// InputField) as plain components holding their state; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Component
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
        float fill = 1f;

        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Selectable : Component
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
    }

    public class Slider : Selectable
    {
        float current;

        /// <summary>Clamped to the slider's range, 0..1.</summary>
        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp01(value); }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}
