/*
 * Drives the menu scene through the Host frame loop and checks what the start and quit buttons,
 * the title skin, the menu's first selection and the music fades do over time. Host.Run advances
 * game time by the given seconds, so each assertion samples a fade partway or after it ends.
 * Host.scene reports the loaded scene index, 0 being the menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    private static AudioSource Music => Scenes.startOptions.GetComponent<AudioSource>();

    [Fact]
    public void StartButtonFadesOutAndLoadsTheFarmKeepingTheMenu()
    {
        Scenes.startOptions.StartButtonClicked();
        Host.Run(0.5f);
        // Half a second into a one-second fade from full volume, the volume sits near 0.5.
        Assert.InRange(Music.volume, 0.4f, 0.6f);
        Assert.InRange(Scenes.startOptions.fadeOutImageCanvasGroup.alpha, 0.4f, 0.6f);
        Assert.Equal(0, Host.scene);

        // The farm loads only once the fade has finished, about a second after the click.
        Host.Run(0.5f);
        Assert.Equal(1, Host.scene);
        Assert.Equal(1, Scenes.startOptions.fadeOutImageCanvasGroup.alpha);
        Assert.False(Scenes.menuPanel.activeSelf);
        Assert.False(Scenes.startOptions.inMainMenu);
        // The menu's StartOptions survives the load and remains the only one.
        Assert.Same(Scenes.startOptions, Object.FindObjectOfType<StartOptions>());
        Assert.Same(Scenes.menuSettings.musicLoopToChangeTo, Music.clip);
        Assert.True(Music.isPlaying);
        Assert.Same(EventSystemChecker.menuEventSystem, Object.FindObjectOfType<EventSystem>());
        Assert.True(Object.FindObjectOfType<StandaloneInputModule>().forceModuleActive);

        // Another second later the new loop has faded back up to full volume.
        Host.Run(1);
        Assert.Equal(1, Music.volume);
    }

    [Fact]
    public void StartButtonWithNextSceneZeroStartsTheGameInTheMenuScene()
    {
        // With index 0 no scene loads; the menu's own canvas group fades out instead.
        Scenes.menuSettings.nextSceneIndex = 0;
        CanvasGroup menu = Scenes.startOptions.GetComponent<CanvasGroup>();
        Scenes.startOptions.StartButtonClicked();
        Host.Run(0.5f);
        Assert.InRange(menu.alpha, 0.4f, 0.6f);
        Assert.True(Scenes.menuPanel.activeSelf);

        // The extra tenth of a second covers the end of the fade before the panel is hidden.
        Host.Run(0.6f);
        Assert.Equal(0, menu.alpha);
        Assert.False(Scenes.menuPanel.activeSelf);
        Assert.Equal(0, Host.scene);
        Assert.Equal(1, Music.volume);
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void QuitButtonEndsTheProgram()
    {
        Scenes.quitButton.Quit();
        float before = Time.time;
        Host.Run(1);
        Assert.False(Host.running);
        // Time.time not moving shows no frames ran after the quit.
        Assert.Equal(before, Time.time);
    }

    [Fact]
    public void TitleTakesTheSkinsColourAndFontUnlessUseMainFontIsOff()
    {
        FlexibleUIText skin = Scenes.title.GetComponent<FlexibleUIText>();
        Assert.Equal(skin.flexibleUIData.textColor, Scenes.title.color);
        Assert.Same(skin.flexibleUIData.font, Scenes.title.font);

        GameObject label = new GameObject("Label");
        // The label stays inactive while its fields are set, so the skin is applied only when it
        // is enabled with useMainFont already off.
        label.SetActive(false);
        FlexibleUIText plain = label.AddComponent<FlexibleUIText>();
        Font own = new Font();
        label.GetComponent<Text>().font = own;
        plain.useMainFont = false;
        plain.flexibleUIData = skin.flexibleUIData;
        label.SetActive(true);
        Assert.Equal(skin.flexibleUIData.textColor, label.GetComponent<Text>().color);
        Assert.Same(own, label.GetComponent<Text>().font);
    }

    [Fact]
    public void MenuObjectSelectsItsFirstObjectWhenEnabledAfterALoad()
    {
        MenuObject menuObject = Scenes.menuPanel.GetComponent<MenuObject>();
        // The menu, the first scene, has no EventSystem of its own: its load made one.
        menuObject.SetFirstSelected();
        Assert.Same(menuObject.firstSelectedObject, Object.FindObjectOfType<EventSystem>().currentSelectedGameObject);
        StartFarm();
        // After the farm loads nothing is selected until the panel is enabled again.
        Assert.Null(EventSystemChecker.menuEventSystem.currentSelectedGameObject);

        Scenes.menuPanel.SetActive(true);
        Assert.Same(menuObject.firstSelectedObject, EventSystemChecker.menuEventSystem.currentSelectedGameObject);
    }

    [Fact]
    public void PlayMusicFadesFromWhereTheVolumeStands()
    {
        PlayMusic playMusic = Scenes.startOptions.GetComponent<PlayMusic>();
        playMusic.FadeDown(1);
        Host.Run(0.25f);
        // Fading from 1 to 0 over a second, a quarter second in gives about 0.75.
        Assert.InRange(Music.volume, 0.7f, 0.8f);

        // A new fade starts from the volume the last one left, and ends exactly on its target.
        playMusic.FadeUp(0.5f);
        Host.Run(0.25f);
        // From about 0.75 up to 1 over half a second, a quarter second in gives about 0.875.
        Assert.InRange(Music.volume, 0.85f, 0.9f);
        Host.Run(0.5f);
        Assert.Equal(1, Music.volume);

        playMusic.FadeDown(0);
        // A zero-length fade reaches its target within one frame.
        Host.Frame();
        Assert.Equal(0, Music.volume);
    }
}
