using UnityEngine;

public class ShowPanels : MonoBehaviour
{
    public GameObject menuPanel;                                //The menu panel that HideMenu hides

    //Call this function to hide the menu panel.
    public void HideMenu()
    {
        menuPanel.SetActive(false);
    }
}
