// Stand-in for Unity's engine, written from this project's calls, not Unity's code.
// UI components keep what they show; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float _fillAmount = 1;

        public Sprite sprite;

        /// <summary>
        /// Stays within 0..1.
        /// </summary>
        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Text : Behaviour
    {
        public string text;
        public Color32 color;
        public int fontSize;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
