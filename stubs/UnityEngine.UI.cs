// Stand-in for the Unity engine's UI components (UnityEngine.UI: Text, Image, RawImage, Button).
// Blank UI: values are stored, nothing is drawn. It is not the Unity engine.
namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
        public virtual void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        string content = "";
        public string text { get => content; set => content = value ?? ""; }
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        public int fillOrigin { get; set; }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable { }
}
