using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]

public class FlexibleUIText : FlexibleUI
{
    public bool useMainFont = true;

    Text text;

    void Awake()
    {
        text = GetComponent<Text>();
        Initialize();
    }

    protected override void OnSkinUI() // Called by FlexibleUI, this is our extended version that adds UITEXT variables
    {
        base.OnSkinUI();
        text.color = flexibleUIData.textColor;
        // When useMainFont is false, the font already set on the Text component is kept.
        if (useMainFont) { text.font = flexibleUIData.font; }
        return;
    }
}
