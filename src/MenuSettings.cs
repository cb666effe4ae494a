/*
 * Menu settings shared by scripts: fade colour and time, next scene index and level music.
 */
using UnityEngine;

public class MenuSettings : ScriptableObject
{
    public Color sceneChangeFadeColor;
    public AudioClip musicLoopToChangeTo;
    public float menuFadeTime;
    public int nextSceneIndex;
}
