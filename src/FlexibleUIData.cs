/*
 * Holds the text colour and font that a skinned UI text takes on.
 */
using UnityEngine;

public class FlexibleUIData : ScriptableObject
{
    public Color textColor;
    public Font font;
}
