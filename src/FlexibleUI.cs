using UnityEngine;

public class FlexibleUI : MonoBehaviour
{
    public FlexibleUIData flexibleUIData;

    // Skins the element from flexibleUIData; each UI kind adds its own part in OnSkinUI.
    public void Initialize()
    {
        OnSkinUI();
    }

    protected virtual void OnSkinUI()
    {
    }
}
