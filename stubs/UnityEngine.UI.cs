// Stand-in for the Unity engine's UI components (UnityEngine.UI: Text, Image, RawImage, Button; and
// UnityEngine.Events.UnityAction). Blank UI: values are stored, nothing is drawn. It is not the Unity engine.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => (RectTransform)transform;
        public virtual void SetNativeSize() { }
    }
    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string content = "";
        public string text { get => content; set => content = value ?? ""; }
        public int fontSize { get; set; } = 14;
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        public int fillOrigin { get; set; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent
        {
            readonly List<UnityAction> calls = new List<UnityAction>();
            public void AddListener(UnityAction call) => calls.Add(call);
            public void RemoveListener(UnityAction call) => calls.Remove(call);
            public void RemoveAllListeners() => calls.Clear();
            public void Invoke() { foreach (var call in calls.ToArray()) call(); }

            // Instantiate: the copy's listeners aimed at objects of the copied hierarchy aim at their copies.
            internal ButtonClickedEvent CopyFor(Func<object, object> remap)
            {
                var copy = new ButtonClickedEvent();
                foreach (var c in calls)
                {
                    var target = c.Target is Object o ? remap(o) : c.Target;
                    copy.calls.Add(ReferenceEquals(target, c.Target) ? c : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, c.Method));
                }
                return copy;
            }
        }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }
}
