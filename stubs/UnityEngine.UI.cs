/*
 * Stand-in for Unity's UI (UnityEngine.UI): the graphics and buttons the game sets. They keep
 * their sprite, colour and state; nothing is drawn.
 */
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Button : Behaviour
    {
        /// <summary>The button's target graphic: the Image on the same object.</summary>
        public Image image { get { return GetComponent<Image>(); } }
    }
}
