/*
 * Gives Host one builder per scene and keeps the objects a player could act on or see in static
 * fields, so the example loop and the tests can press buttons and read state between frames. Each
 * builder runs inside SceneManager.LoadScene, so the components it adds wake only after it
 * returns, with every field below already set. Describe reads the menu objects in both scenes, and
 * the light and animals only in scene 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes as their scene files would: each object with its components and
/// the Inspector fields wired. Build index 0 is the start menu, 1 the farm.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One animal's objects: the body carries the Animator and the controller, while head and ears
    /// are separate objects handed to the controller's fields and not parented to the body.
    /// </summary>
    public record Animal(string name, GameObject body, GameObject head, GameObject leftEar, GameObject rightEar);

    public static MenuSettings menuSettings;
    public static StartOptions startOptions;
    public static QuitApplication quitButton;
    public static GameObject menuPanel;
    public static Text title;
    public static Light light;
    public static readonly List<Animal> animals = new List<Animal>();

    public static void Start()
    {
        // Host.Start builds scene 0, the menu, before it returns, so the menu fields are set once
        // this call ends.
        Host.Start(Menu, Farm);
    }

    public static void Menu()
    {
        // One settings asset shared by StartOptions and PlayMusic; PlayMusic.PlayLevelMusic reads
        // menuFadeTime (1 s here) and musicLoopToChangeTo from it.
        menuSettings = new MenuSettings { sceneChangeFadeColor = new Color(0, 0, 0), menuFadeTime = 1, nextSceneIndex = 1, musicLoopToChangeTo = new AudioClip { name = "level music (blank)" } };
        GameObject fade = new GameObject("FadeImage");
        CanvasGroup fadeGroup = fade.AddComponent<CanvasGroup>();
        // Starts transparent, unlike the CanvasGroup default of 1.
        fadeGroup.alpha = 0;
        GameObject startButton = new GameObject("StartButton");
        menuPanel = new GameObject("MenuPanel");
        // The start button has no components of its own; it only serves as the object the menu
        // panel selects first.
        menuPanel.AddComponent<MenuObject>().firstSelectedObject = startButton;
        GameObject menu = new GameObject("Menu");
        startOptions = menu.AddComponent<StartOptions>();
        startOptions.menuSettingsData = menuSettings;
        startOptions.fadeOutImageCanvasGroup = fadeGroup;
        startOptions.fadeImage = fade.AddComponent<Image>();
        menu.AddComponent<ShowPanels>().menuPanel = menuPanel;
        menu.AddComponent<PlayMusic>().menuSettingsData = menuSettings;
        // Describe finds this CanvasGroup through startOptions, so it must sit on the same object
        // as StartOptions.
        menu.AddComponent<CanvasGroup>();
        menu.AddComponent<DontDestroy>();
        FlexibleUIText skin = new GameObject("Title").AddComponent<FlexibleUIText>();
        skin.flexibleUIData = new FlexibleUIData { textColor = new Color(1, 0.8f, 0.2f), font = new Font { name = "title font (blank)" } };
        title = skin.GetComponent<Text>();
        quitButton = new GameObject("QuitButton").AddComponent<QuitApplication>();
    }

    public static void Farm()
    {
        light = new GameObject("Light").AddComponent<Light>();
        light.gameObject.AddComponent<LightController>();
        GameObject musicObject = new GameObject("Music");
        musicObject.AddComponent<ChuckSubInstance>();
        musicObject.AddComponent<MusicController>().lt = light;
        // Clearing first keeps the list at seven entries if the farm is loaded again.
        animals.Clear();
        // The order of these calls is the order of animals, which the tests index, so animals[0]
        // is the horse.
        AddAnimal<HorseController>("horse");
        AddAnimal<ChickController>("chick");
        AddAnimal<BullController>("bull");
        AddAnimal<SheepController>("sheep");
        AddAnimal<PigController>("pig");
        AddAnimal<GoatController>("goat");
        AddAnimal<HenController>("hen");
        GameObject screenObject = new GameObject("Screen");
        // Centre (0, 1, 5) and size (2, 2, 2) give min (-1, 0, 4) and max (1, 2, 6).
        screenObject.AddComponent<MeshFilter>().mesh.bounds = new Bounds(new Vector3(0, 1, 5), new Vector3(2, 2, 2));
        ScreenController screen = screenObject.AddComponent<ScreenController>();
        screen.myCamera = new GameObject("Camera").AddComponent<Camera>();
        screen.canvas = new GameObject("Canvas").AddComponent<Canvas>();
        screen.nameLabel = new GameObject("NameLabel").AddComponent<Text>();
    }

    /// <summary>
    /// Each controller type must declare public fields named head, leftEar and rightEar: GetField
    /// returns null for a missing one and SetValue then throws a NullReferenceException.
    /// </summary>
    private static void AddAnimal<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject body = new GameObject(name);
        body.AddComponent<Animator>();
        T controller = body.AddComponent<T>();
        Animal animal = new Animal(name, body, new GameObject(name + " head"), new GameObject(name + " leftEar"), new GameObject(name + " rightEar"));
        // The controllers share no base type, so their Inspector fields are set by name.
        typeof(T).GetField("head").SetValue(controller, animal.head);
        typeof(T).GetField("leftEar").SetValue(controller, animal.leftEar);
        typeof(T).GetField("rightEar").SetValue(controller, animal.rightEar);
        animals.Add(animal);
    }

    /// <summary>One line of what a player would see.</summary>
    public static string Describe()
    {
        // Menu must have run before this, since startOptions and menuPanel are read in both
        // scenes.
        CanvasGroup menu = startOptions.GetComponent<CanvasGroup>();
        string line = $"{(Host.scene == 0 ? "menu" : "farm")} | menu alpha {menu.alpha:0.00}, panel {(menuPanel.activeSelf ? "shown" : "hidden")}";
        if (Host.scene == 0) { return line; }
        line += $" | {(MusicController.normalMode ? "plain" : "crazy")} mode, level {MusicController.getLevel}, tempo {MusicController.getTempo}";
        line += $" | light {light.color.r:0.00} {light.color.g:0.00} {light.color.b:0.00}";
        foreach (Animal animal in animals)
        {
            Vector3 head = animal.head.transform.localEulerAngles;
            Transform body = animal.body.transform;
            // Angles print in 0..360, so a head pitched to -2 degrees shows as 358.
            line += $" | {animal.name} head {head.x:0} {head.y:0} {head.z:0}, x {body.localEulerAngles.x:0}, y {body.position.y:0.00}, animator {(animal.body.GetComponent<Animator>().enabled ? "on" : "off")}";
        }
        return line;
    }
}
