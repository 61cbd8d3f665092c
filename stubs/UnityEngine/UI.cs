// Stands in for the Unity engine's UI: the parts only hold what the game sets.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class GridLayoutGroup : MonoBehaviour
    {
    }
}
