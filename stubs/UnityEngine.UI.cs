// Stand-in for Unity's UI package (UnityEngine.UI) and UnityEngine.Events: the widgets keep their
// state and nothing is drawn; a press is the host calling Button.onClick.Invoke().
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var listener in listeners.ToList())
                listener();
        }
    }
}

namespace UnityEngine
{
    public class RectTransform
    {
        public Vector2 sizeDelta;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public readonly RectTransform rectTransform = new RectTransform();
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public readonly UnityEvent onClick = new UnityEvent();

        public Image image
        {
            get { return GetComponent<Image>(); }
        }

        /// <summary>
        /// No input reaches the game here, so the focus has nothing to steer.
        /// </summary>
        public void Select()
        {
        }
    }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution = new Vector2(800f, 600f);
    }

    public class Canvas : Behaviour
    {
    }
}
