/*
 * Finds or creates an EventSystem after every scene load and keeps it in a static field. Menus
 * read that field when enabled to select their first control.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemChecker : MonoBehaviour
{
    public static EventSystem menuEventSystem;

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void InitSceneCallback()
    {
        // Registered before the first scene loads, so SceneWasLoaded runs on every load, the first
        // one too.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += SceneWasLoaded;
    }

    public static void SceneWasLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        menuEventSystem = FindObjectOfType<EventSystem>();

        if (menuEventSystem == null)
        {
            // None was found in the loaded scene, so one is created with a standalone input
            // module.
            GameObject myEventSystem = new GameObject("EventSystem");
            menuEventSystem = myEventSystem.AddComponent<EventSystem>();
            myEventSystem.AddComponent<StandaloneInputModule>().forceModuleActive = true;
        }
    }
}

public class MenuObject : MonoBehaviour
{
    public GameObject firstSelectedObject;

    public void SetFirstSelected()
    {
        EventSystemChecker.menuEventSystem.SetSelectedGameObject(firstSelectedObject);
    }

    public void OnEnable()
    {
        // The field stays null until the first sceneLoaded callback, which comes after the scene's
        // objects are enabled, so selection is skipped then.
        if (EventSystemChecker.menuEventSystem != null)
        {
            SetFirstSelected();
        }
    }
}
