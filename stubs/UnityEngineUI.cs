// Stand-in for Unity's UI types (UnityEngine.UI) and event system (UnityEngine.EventSystems): only
// what the game's scripts use.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;

        public Color color;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    // Only so that the scripts' using resolves.
    public class EventSystem : Behaviour
    {
    }
}
