using UnityEngine;

/// <summary>
/// Plays the menu's music through the AudioSource on this object and fades its volume between
/// silence and full.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class PlayMusic : MonoBehaviour
{
    public MenuSettings menuSettingsData;

    private AudioSource musicSource;
    private float fadeStartVolume = 1;
    private float fadeEndVolume = 1;
    private float fadeDuration;
    private float elapsedTime;

    private void Awake()
    {
        musicSource = GetComponent<AudioSource>();
    }

    private void Update()
    {
        // Lerp clamps t, so once the fade time has passed the volume rests on fadeEndVolume.
        elapsedTime += Time.deltaTime;
        musicSource.volume = Mathf.Lerp(fadeStartVolume, fadeEndVolume, elapsedTime / fadeDuration);
    }

    //Fades the music to full volume over fadeTime seconds.
    public void FadeUp(float fadeTime)
    {
        FadeTo(1, fadeTime);
    }

    //Fades the music to silence over fadeTime seconds.
    public void FadeDown(float fadeTime)
    {
        FadeTo(0, fadeTime);
    }

    private void FadeTo(float volume, float time)
    {
        fadeStartVolume = musicSource.volume;
        fadeEndVolume = volume;
        fadeDuration = time;
        elapsedTime = 0;
    }

    public void PlaySelectedMusic(AudioClip clip)
    {
        musicSource.clip = clip;
        musicSource.Play();
    }

    //Called once a scene has loaded: plays the level's music, fading up from where FadeDown left it.
    public void PlayLevelMusic()
    {
        FadeUp(menuSettingsData.menuFadeTime);
        PlaySelectedMusic(menuSettingsData.musicLoopToChangeTo);
    }
}
