// Stand-in for TextMeshPro's UI text: its text and font size. Nothing is drawn.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
        public float fontSize;
    }
}
