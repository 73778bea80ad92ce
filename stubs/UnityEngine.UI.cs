// Stand-in for Unity UI (UnityEngine.UI): the graphic components keep their values; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public float fillAmount { get; set; } = 1f;
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture { get; set; }
    }

    public class Slider : MonoBehaviour
    {
        float current;

        // Kept between 0 and 1, the slider's range.
        public float value { get { return current; } set { current = System.Math.Clamp(value, 0f, 1f); } }
    }

    public class Button : MonoBehaviour { }
}
