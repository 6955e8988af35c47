// Stand-in for UnityEngine.UI: the text, image and button that the game's scripts set.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public void SetNativeSize() { }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
