// Stand-in for TextMesh Pro, written from this game's calls; it is not the package's code.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
