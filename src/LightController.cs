/*
 * Cycles the Light's colour around the hue wheel each frame while MusicController is not in normal
 * mode. The counter i runs through six segments of 256 frames each, going from blue to cyan,
 * green, yellow, red and magenta and then back to blue, and wraps after 1536 frames.
 */
using UnityEngine;

public class LightController : MonoBehaviour
{
    Light lt;
    int i;
    float r, g, b;
    private bool normalMode;

    // Start is called before the first frame update
    void Start()
    {
        lt = GetComponent<Light>();
        r = 0;
        g = 0;
        b = 255;
        i = 0;
    }

    // Update is called once per frame
    void Update()
    {
        normalMode = MusicController.normalMode;
        if (!normalMode)
        {
            ChangeColor();
        }
    }

    void ChangeColor()
    {
        if (0 <= i && i <= 255)
        {
            r = 0; g++; b = 255;
        }

        else if (i >= 256 && i <= 511)
        {
            r = 0; g = 255; b--;
        }

        else if (512 <= i && i <= 767)
        {
            r++; g = 255; b = 0;
        }
        else if (768 <= i && i <= 1023)
        {
            r = 255; g--; b = 0;
        }
        else if (1024 <= i && i <= 1279)
        {
            r = 255; g = 0; b++;
        }
        else if (1280 <= i && i <= 1535)
        {
            r--; g = 0; b = 255;
        }
        i++;
        if (i == 1536)
        {
            i = 0;
        }
        // Color takes channels in 0..1, so the 0..255 float values are divided by 255.
        lt.color = new Color(r / 255, g / 255, b / 255);
    }
}
