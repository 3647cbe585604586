// A plain stand-in for the Unity engine's UI components: plain components holding what a player sees.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class InputField : Behaviour
    {
        public string text { get; set; } = "";
        public bool readOnly { get; set; }
    }

    public class Button : Behaviour
    {
    }
}
