// Stand-in for Unity's UI: an Image with its color.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(0, 0, 0, 0);
    }
}
