// Stand-in for the Unity engine (the host program, not rebuilt): the built-in components the scenes
// hold. Nothing is drawn or heard; each keeps the state the scripts set and read.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Animator : Behaviour { }
    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class Camera : Behaviour
    {
        /// <summary>No renderer: the point's offset from the camera stands for its screen position.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(position.x - eye.x, position.y - eye.y, position.z - eye.z);
        }
    }

    public class Mesh : Object
    {
        public Bounds bounds;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Graphic
    {
        public Font font;
    }

    public class Image : Graphic { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            // Only stores the object, unlike Unity, which also sends deselect and select events to
            // the objects involved.
            currentSelectedGameObject = selected;
        }
    }

    public class StandaloneInputModule : MonoBehaviour
    {
        public bool forceModuleActive;
    }
}

namespace UnityEngine.SceneManagement
{
    using System.Linq;

    public struct Scene
    {
        public int buildIndex;
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Drops the objects not kept by DontDestroyOnLoad, builds scene i and raises sceneLoaded.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            // Loads at once, within the call, unlike Unity, whose LoadScene finishes in the next
            // frame; sceneLoaded is therefore raised before this returns.
            foreach (GameObject gameObject in Host.objects.ToArray())
            {
                if (!Host.kept.Contains(gameObject)) { Host.Destroy(gameObject); }
            }
            Host.loading = true;
            Host.scenes[sceneBuildIndex]();
            Host.loading = false;
            foreach (GameObject gameObject in Host.objects.Where(o => o.activeSelf).ToArray())
            {
                foreach (Component component in gameObject.components.Where(c => !c.awoken).ToArray()) { Host.Awaken(component); }
            }
            sceneLoaded?.Invoke(new Scene { buildIndex = sceneBuildIndex }, LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            sceneLoaded = null;
        }
    }
}
