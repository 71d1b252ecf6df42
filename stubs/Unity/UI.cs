// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): widgets
// that keep their state (texts, sprites, values, listeners) and draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        /// <summary>Calls every listener, as a click does.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);

        public RectTransform rectTransform
        {
            get
            {
                // A plain Transform is swapped for a RectTransform on first use. In Unity, a
                // Graphic's object has a RectTransform from the start.
                if (!(gameObject.transform is RectTransform)) gameObject.ReplaceTransform(new RectTransform());
                return (RectTransform)gameObject.transform;
            }
        }

        public virtual void SetVerticesDirty() { }
        public virtual void SetLayoutDirty() { }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        protected string m_Text = "";
        TextGenerator generator;

        public int fontSize = 14;
        public Font font;
        public bool resizeTextForBestFit;
        public int resizeTextMaxSize;
        public int resizeTextMinSize;
        public TextAnchor alignment;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public TextGenerator cachedTextGenerator
        {
            get { return generator ?? (generator = new TextGenerator()); }
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            // The extents are ignored and the settings carry nothing, unlike Unity, which fills
            // them from the Text's font, size and alignment.
            return new TextGenerationSettings();
        }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent clicked = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return clicked; } }

        internal override Component CloneComponent()
        {
            var b = (Button)base.CloneComponent();
            b.clicked = new ButtonClickedEvent();
            return b;
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class Scrollbar : Selectable
    {
        public float value;
    }

    public class LayoutElement : UIBehaviour
    {
        public float preferredHeight;
    }

    public class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize;
    }

    public class HorizontalOrVerticalLayoutGroup : LayoutGroup { }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
