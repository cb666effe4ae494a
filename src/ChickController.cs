/*
 * Maps the keys 1, 2 and 3 to a nod, shake or jump that runs in FixedUpdate until q resets the
 * pose and re-enables the Animator. Each physics step reads normalMode, tempo and level from
 * MusicController. The tempo halves the sweep time, the level sets the sweep spans for the
 * following step, and the step length itself is rewritten so a full sweep lasts about bar seconds.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Same behaviour as BullController with its own static state, differing only in the special-mode
/// jump height.
/// </summary>
public class ChickController : MonoBehaviour
{
    public GameObject head;
    public GameObject leftEar;
    public GameObject rightEar;
    /// <summary>
    /// Per-step increment for every move; it also divides the step-length formula, so a larger
    /// value both moves farther and shortens each step.
    /// </summary>
    public static float speed = 2f;
    /// <summary>
    /// Static, like the spans below it, so every ChickController instance shares one set of timing
    /// and limits.
    /// </summary>
    private static float bar = 0.4f;
    private static float range = 40;
    private static float moveRange = 40;
    private static float shakeRange = 40;
    private static float jumpRange = 20;
    private float degreeX = 1;
    private float degreeY = 1;
    /// <summary>
    /// Carries the sweep direction across steps; it flips only when a limit is reached.
    /// </summary>
    private float up = -1;
    private bool shake = false;
    private bool nod = false;
    private bool jump = false;
    private double level, tempo;
    private float max;
    private float jumpMax;
    /// <summary>
    /// Counter that Jump checks against jumpMax, separate from the world height; it is reset
    /// wherever the body is set to its start height so that the two stay in step.
    /// </summary>
    private float oriY;

    private float interval = (bar / moveRange) * 2 / speed;
    // Start is called before the first frame update
    void Start()
    {

    }

    private bool normalMode;
    /// <summary>
    /// Keys pressed since the last physics step. A key press lasts one frame, and a frame may run
    /// no physics step or several, so Update gathers the presses and FixedUpdate takes each once.
    /// </summary>
    private readonly HashSet<string> keysDown = new HashSet<string>();
    private float nextTime;
    void Update()
    {
        foreach (string key in new[] { "1", "2", "3", "q" })
        {
            if (Input.GetKeyDown(key))
                keysDown.Add(key);
        }
    }

    /// <summary>
    /// Handles input before moving and loads the level values after moving, so a move always runs
    /// with the limits chosen on the previous step.
    /// </summary>
    void FixedUpdate()
    {
        normalMode = MusicController.normalMode;
        // The guards let a key start its move only when the other two are off, so pressing 2
        // during a nod keeps the nod running.
        if (keysDown.Contains("1") && normalMode)
        {
            if (!shake && !jump)
                nod = true;
            bar = 0.6f;
            GetComponent<Animator>().enabled = false;
        }
        if (keysDown.Contains("2") && normalMode)
        {
            if (!nod && !jump)
                shake = true;
            bar = 2.4f;
            GetComponent<Animator>().enabled = false;
        }
        if (keysDown.Contains("3") && normalMode)
        {
            if (!nod && !shake)
                jump = true;
            bar = 0.4f;
            GetComponent<Animator>().enabled = false;

        }
        if (keysDown.Contains("1") && !normalMode)
        {
            if (!shake && !jump)
                nod = true;
            bar = 0.6f;
            GetComponent<Animator>().enabled = false;
        }
        if (keysDown.Contains("2") && !normalMode)
        {
            if (!nod && !jump)
                shake = true;
            bar = 2.4f;
            GetComponent<Animator>().enabled = false;
        }
        // The crazy-mode jump starts with the body turned to -90 on x at height 0.15 and oriY at
        // 0.
        if (keysDown.Contains("3") && !normalMode)
        {
            if (!nod && !shake)
            {
                jump = true;
                transform.localEulerAngles = new Vector3(-90, transform.localEulerAngles.y, transform.localEulerAngles.z);
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.15f, gameObject.transform.position.z);
                oriY = 0;
            }
            bar = 0.4f;
            GetComponent<Animator>().enabled = false;
        }
        // The reset restores the body's height and x rotation and returns control to the Animator;
        // head and ears keep their last angles.
        if (keysDown.Contains("q"))
        {
            nod = false;
            shake = false;
            jump = false;
            oriY = 0;
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0, gameObject.transform.position.z);
            GetComponent<Animator>().enabled = true;
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);
        }
        // Cleared every step, so a press is acted on once even if several physics steps follow one
        // frame.
        keysDown.Clear();

        // A zero tempo uses the longer sweep time; any other value uses half of it.
        tempo = MusicController.getTempo;
        if (nod)
        {
            moveRange = range;
            if (tempo == 0d)
            {
                bar = 0.6f;
            }
            else
            {
                bar = 0.3f;
            }
        }
        if (shake)
        {
            moveRange = shakeRange;
            if (tempo == 0d)
            {
                bar = 2.4f;
            }
            else
            {
                bar = 1.2f;
            }
        }
        if (jump)
        {
            moveRange = jumpRange;
            if (tempo == 0d)
            {
                bar = 0.4f;
            }
            else
            {
                bar = 0.2f;
            }
        }
        // Time.fixedDeltaTime is engine-wide, so this also sets the step for every other script.
        // Example: a jump at level 1 with nonzero tempo gives 0.2 / 30 * 2 / 2 ≈ 0.0067 s, and 30
        // steps of 2 cover 0 to 30 and back in about 0.2 s.
        Time.fixedDeltaTime = ((bar / moveRange) * 2 / speed);

        // The variant follows the current normalMode, so switching mode mid-move changes the
        // motion on the next step.
        if (nod && !shake && !jump)
        {
            if (normalMode)
                Nod();
            else
                CrazyNod();
        }
        if (!nod && shake && !jump)
        {
            if (normalMode)
                Shake();
            else
                CrazyShake();
        }
        if (!nod && !shake && jump)
        {
            Jump();
        }

        level = MusicController.getLevel;
        if (normalMode)
        {
            if (level == 0d)
            {
                max = 40f;
                jumpMax = 20;
                jumpRange = 20;
                range = 40 / 4;
                shakeRange = 20;
            }
            else if (level == 1d)
            {
                max = 40f;
                jumpMax = 30;
                jumpRange = 30;
                range = 40 / 4 * 2;
                shakeRange = 40;
            }
            else if (level == 2d)
            {
                max = 40f;
                jumpMax = 40;
                jumpRange = 40;
                range = 40 / 4 * 3;
                shakeRange = 40;
            }
            else if (level == 3d)
            {
                max = 60f;
                jumpMax = 60;
                jumpRange = 60;
                range = 40 / 4 * 5;
                shakeRange = 60;
            }
            else
            {
                max = 80f;
                jumpMax = 80;
                jumpRange = 80;
                range = 80;
                shakeRange = 80;
            }
        }
        else
        {
            // Crazy mode keeps the nod and jump values but widens shakeRange to between 100 and
            // 200 degrees.
            if (level == 0d)
            {
                max = 40f;
                jumpMax = 20;
                jumpRange = 20;
                range = 40 / 4;
                shakeRange = 100;
            }
            else if (level == 1d)
            {
                max = 40f;
                jumpMax = 30;
                jumpRange = 30;
                range = 40 / 4 * 2;
                shakeRange = 120;
            }
            else if (level == 2d)
            {
                max = 40f;
                jumpMax = 40;
                jumpRange = 40;
                range = 40 / 4 * 3;
                shakeRange = 140;
            }
            else if (level == 3d)
            {
                max = 60f;
                jumpMax = 60;
                jumpRange = 60;
                range = 40 / 4 * 5;
                shakeRange = 160;
            }
            else
            {
                max = 80f;
                jumpMax = 80;
                jumpRange = 80;
                range = 80;
                shakeRange = 200;
            }
        }
    }

    /// <summary>
    /// Reads the head pitch, folds angles above 180 into negative values, and bounces between speed
    /// + max - range and max; at level 3 that is 12 to 60.
    /// </summary>
    void Nod()
    {
        float ori = head.transform.localEulerAngles.x;
        if (ori >180f)
            ori -= 360;
        if (ori >= max)
        {
            up = -1;
        }
        else if (ori <= (speed + max - range))
        {
            up = 1;
        }

        degreeX = ori + speed * up;
        head.transform.localEulerAngles = new Vector3(degreeX, 0, transform.localEulerAngles.z);
        nextTime += interval;
    }

    /// <summary>
    /// Sweeps head yaw symmetrically around zero by shakeRange/2, puts the same angle in z, and
    /// sets both ears to -100 on x.
    /// </summary>
    void Shake()
    {
        Debug.Log(shakeRange);
        float ori = head.transform.localEulerAngles.y;
        if (ori > 180f)
        {
            ori -= 360;
        }
        if (ori >= shakeRange / 2)
        {
            up = -1;
        }
        else if (ori <= -shakeRange / 2)
        {
            up = 1;
        }


        degreeY = ori + speed * up;
        head.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, degreeY, degreeY);
        rightEar.transform.localEulerAngles = new Vector3(-100, transform.localEulerAngles.y, transform.localEulerAngles.z);
        leftEar.transform.localEulerAngles = new Vector3(-100, transform.localEulerAngles.y, transform.localEulerAngles.z);
    }

    /// <summary>
    /// Each step moves the height by 0.05 and oriY by 2, so a jumpMax of 80 at the top level raises
    /// the body by 2 units.
    /// </summary>
    void Jump()
    {
        float ori = transform.position.y;
        if (oriY >= jumpMax)
        {
            up = -1;
        }
        if (oriY <= jumpMax - jumpRange)
        {
            up = 1;
        }
        oriY += speed * up;
        ori += speed * up / 40;
        transform.position = new Vector3(transform.position.x, ori, transform.position.z);
    }

    /// <summary>
    /// Pitches the whole body within ±range/2 instead of only the head.
    /// </summary>
    void CrazyNod()
    {
        float ori = transform.localEulerAngles.x;
        Debug.Log(ori);
        if (ori > 180f)
        {
            ori -= 360;
        }
        if (ori >= range / 2)
        {
            up = -1;
        }
        else if (ori <= -range / 2)
        {
            up = 1;
        }

        degreeX = ori + speed * up;
        transform.localEulerAngles = new Vector3(degreeX, transform.localEulerAngles.y, transform.localEulerAngles.z);
    }

    /// <summary>
    /// Matches Shake except that the ears are not set and nothing is logged.
    /// </summary>
    void CrazyShake()
    {
        float ori = head.transform.localEulerAngles.y;
        if (ori > 180f)
        {
            ori -= 360;
        }
        if (ori >= shakeRange / 2)
        {
            up = -1;
        }
        else if (ori <= -shakeRange / 2)
        {
            up = 1;
        }


        degreeY = ori + speed * up;
        head.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, degreeY, degreeY);
    }

}
