// Stand-in for Unity's UI and TextMesh Pro, not their code: the fields the game's scripts read and
// write. There are no UI events: a tap is the host calling the handler the scene wires to it.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;

        public Image image => GetComponent<Image>();
        public bool IsInteractable() => interactable && enabled;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
        public bool interactable = true;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}
