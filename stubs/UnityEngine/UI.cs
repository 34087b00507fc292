// Stand-in for Unity's UI components (UnityEngine.UI): the state that the scripts set and read.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : MonoBehaviour { }

    public class Button : MonoBehaviour { }

    public class Slider : MonoBehaviour
    {
        float current;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
    }
}
