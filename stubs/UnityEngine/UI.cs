// Part of the Unity engine stand-in: stands in for the UI (Canvas, CanvasGroup, Sprite, TextAsset,
// UnityEngine.UI's Graphic, Text, Image, Button, GraphicRaycaster) and UnityEngine.Events; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// A blank, named picture.
    /// </summary>
    public sealed class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// A file read from Resources.
    /// </summary>
    public sealed class TextAsset : Object
    {
        private readonly byte[] data;

        internal TextAsset(string name, byte[] data)
        {
            this.name = name;
            this.data = data;
        }

        public byte[] bytes
        {
            get { return (byte[])data.Clone(); }
        }

        public string text
        {
            get
            {
                using (StreamReader reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }

        internal override void CopyStateFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyStateFrom(source, remap);
            worldCamera = (Camera)remap(((Canvas)source).worldCamera);
        }
    }

    /// <summary>
    /// Fades and locks a UI subtree; alpha is kept in 0..1.
    /// </summary>
    public sealed class CanvasGroup : Component
    {
        private float currentAlpha = 1;

        public CanvasGroup()
        {
            interactable = true;
        }

        public float alpha
        {
            get { return currentAlpha; }
            set { currentAlpha = value < 0 ? 0 : value > 1 ? 1 : value; }
        }

        public bool interactable { get; set; }

        internal override void CopyStateFrom(Component source, Func<Object, Object> remap)
        {
            CanvasGroup group = (CanvasGroup)source;
            currentAlpha = group.currentAlpha;
            interactable = group.interactable;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Graphic()
        {
            color = Color.white;
        }

        public Color color { get; set; }

        internal override void CopyStateFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyStateFrom(source, remap);
            color = ((Graphic)source).color;
        }
    }

    public class Text : Graphic
    {
        private string currentText = string.Empty;

        public string text
        {
            get { return currentText; }
            set { currentText = value ?? string.Empty; }
        }

        internal override void CopyStateFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyStateFrom(source, remap);
            currentText = ((Text)source).currentText;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        internal override void CopyStateFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyStateFrom(source, remap);
            sprite = ((Image)source).sprite;
        }
    }

    public class Button : Behaviour
    {
        public Button()
        {
            interactable = true;
            onClick = new ButtonClickedEvent();
        }

        public bool interactable { get; set; }

        public ButtonClickedEvent onClick { get; set; }

        internal override void CopyStateFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyStateFrom(source, remap);
            interactable = ((Button)source).interactable;
        }

        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class GraphicRaycaster : Behaviour
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// A list of calls made in the order they were added.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        /// <summary>
        /// Only calls added with AddListener run here; Unity's UnityEvent also invokes persistent
        /// calls set in the Inspector.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray())
            {
                listener();
            }
        }
    }
}
