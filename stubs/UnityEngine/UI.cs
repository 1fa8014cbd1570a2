// A stand-in for the Unity engine's UI module, not Unity: the components that
// the game's scripts set. A Button's click is wired by the host that builds the scene.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Button : Component
    {
    }
}
