using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Needs ShowPanels, PlayMusic and CanvasGroup on the same object, and menuSettingsData and
/// fadeImage set in the Inspector, or Awake throws.
/// </summary>
public class StartOptions : MonoBehaviour
{

    public int sceneToStart = 1;                                //Scene that will be loaded by LoadDelayed
    [HideInInspector]
    public bool inMainMenu = true;
    public MenuSettings menuSettingsData;
    public bool changeScenes;
    public bool changeMusicOnStart;

    public CanvasGroup fadeOutImageCanvasGroup;
    public Image fadeImage;
    [HideInInspector]
    public AnimationClip fadeAlphaAnimationClip;


    private PlayMusic playMusic;
    private ShowPanels showPanels;                              //Reference to the ShowPanels script used to hide and show UI panels
    private float fastFadeIn = 0.01f;
    private CanvasGroup menuCanvasGroup;

    private void Awake()
    {
        showPanels = GetComponent<ShowPanels>();        //Get a component reference to ShowPanels attached to this object, store in showPanels variable
        playMusic = GetComponent<PlayMusic>();
        menuCanvasGroup = GetComponent<CanvasGroup>();
        fadeImage.color = menuSettingsData.sceneChangeFadeColor;
    }



    //Call this public function to start the game.
    public void StartButtonClicked()
    {
        //Fade down currently playing music to 0 over X seconds, where X is the value chosen for menuFadeTime.
        if (menuSettingsData.musicLoopToChangeTo != null) { playMusic.FadeDown(menuSettingsData.menuFadeTime); }

        //Start a game in the a different scene.
        if (menuSettingsData.nextSceneIndex != 0)
        {
            // Invoke finds LoadDelayed by name, so renaming it stops the load. The scene loaded is
            // sceneToStart; nextSceneIndex only picks this branch.
            Invoke("LoadDelayed", menuSettingsData.menuFadeTime);
            // The overlay fades in over the same menuFadeTime, so it is opaque when the load
            // starts.
            StartCoroutine(FadeCanvasGroupAlpha(0, 1, fadeOutImageCanvasGroup));
        }

        //Start a game in this scene.
        else
        {
            StartGameInScene();
        }
    }


    private void OnEnable()
    {
        // Paired with OnDisable, so a disabled or destroyed menu gets no further load callbacks.
        SceneManager.sceneLoaded += SceneWasLoaded;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= SceneWasLoaded;
    }

    private void SceneWasLoaded(Scene scene, LoadSceneMode mode)
    {

        if (menuSettingsData.musicLoopToChangeTo != null) { playMusic.PlayLevelMusic(); }
    }

    //Call this function to hide the menu and load the scene to start.
    public void LoadDelayed()
    {
        //Set the boolean inMainMenu to false to indicatet that the player is not currently in the main menu.
        inMainMenu = false;

        //Call the HideMenu function of the ShowPanels script, hiding our current menu panel.
        showPanels.HideMenu();

        SceneManager.LoadScene(sceneToStart);
    }

    public void HideDelayed()
    {
        //Call the HideMenu function of the ShowPanels script, hiding our current menu panel.
        showPanels.HideMenu();
    }

    public void StartGameInScene()
    {
        //Set the boolean inMainMenu to false to indicatet that the player is not currently in the main menu.
        inMainMenu = false;

        //Invoke the PlayNewMusic function after the menu fade time.
        if (menuSettingsData.musicLoopToChangeTo != null) { Invoke("PlayNewMusic", menuSettingsData.menuFadeTime); }
        StartCoroutine(FadeCanvasGroupAlpha(1, 0, menuCanvasGroup));
    }


    /// <summary>
    /// Fades alpha linearly over menuFadeTime, then hides the menu. If menuFadeTime is 0 or less,
    /// the loop never runs and alpha is left unchanged.
    /// </summary>
    public IEnumerator FadeCanvasGroupAlpha(float startAlpha, float endAlpha, CanvasGroup canvasGroupToFadeAlpha)
    {
        float elapsedTime = 0;
        float totalDuration = menuSettingsData.menuFadeTime;

        // Example: a 1 s fade at 0.25 s frames gives 0.25, 0.5, 0.75, 1. Lerp clamps t, so an
        // overshooting last frame still ends on endAlpha.
        while (elapsedTime < totalDuration)
        {
            // Update the elapsed time
            elapsedTime += Time.deltaTime;

            // Calculate the interpolation value between 0 and 1
            float t = Mathf.Lerp(startAlpha, endAlpha, elapsedTime / totalDuration);

            // Apply the interpolated alpha to the CanvasGroup
            canvasGroupToFadeAlpha.alpha = t;

            // Wait for the next frame
            yield return null;
        }

        // After the fade is complete, hide the menu.
        HideDelayed();
        Debug.Log("Coroutine done. Game started in same scene! Put your game starting stuff here.");
    }

    /// <summary>
    /// Called by name through Invoke in StartGameInScene, so the name must stay in step.
    /// </summary>
    public void PlayNewMusic()
    {
        // Passes fastFadeIn, 0.01, after StartButtonClicked called FadeDown on the same PlayMusic.
        playMusic.FadeUp(fastFadeIn);
        playMusic.PlaySelectedMusic(menuSettingsData.musicLoopToChangeTo);
    }
}
