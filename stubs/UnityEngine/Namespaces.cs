// The stand-in for the Unity engine: its other namespaces.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // How each scene is laid, by build index: the host registers them.
        public static System.Collections.Generic.Dictionary<int, System.Action> scenes = new();

        /// <summary>
        /// Loads at once here; Unity loads next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.objects.ForEach(o => o.dead |= !o.kept);
            scenes[sceneBuildIndex]();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }
}
