using UnityEngine;

public class QuitApplication : MonoBehaviour
{
    // Quits the player when the method is called
    public void Quit()
    {
        // Has no effect in the editor; it only closes a built player.
        Application.Quit();
    }
}
