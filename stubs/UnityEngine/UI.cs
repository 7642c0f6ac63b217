// Stand-in for the Unity engine's UI components (UnityEngine.UI, UnityEngine.EventSystems): data only, no drawing.
using System;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
    }

    public class Button : Selectable
    {
        /// <summary>
        /// onClick is a plain array of persistent calls here, while Unity's Button holds a
        /// ButtonClickedEvent.
        /// </summary>
        public PersistentCall[] onClick;
    }

    public class Slider : Selectable
    {
        public float minValue;
        public float maxValue = 1f;
        float current;

        public float value
        {
            get { return current; }
            set { current = Math.Clamp(value, minValue, maxValue); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour
    {
        public PersistentCall[] onClick;
    }
}
