// Stand-in for Unity's UI, scene and event-system namespaces: only what the scripts call.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene last asked for; the host builds it at the end of the frame.</summary>
        public static string requested;
        public static void LoadScene(string sceneName) => requested = sceneName;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Unused by the scripts; it makes the namespace that MainMenuUI names exist.</summary>
    public class EventSystem : MonoBehaviour { }
}
