using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Key 1 nods, 2 shakes, 3 jumps, and q stops and hands control back to the Animator. Only one
/// movement can be set at a time, and only q clears it.
/// </summary>
public class GoatController : MonoBehaviour
{
    public GameObject head;
    public GameObject leftEar;
    public GameObject rightEar;

    /// <summary>
    /// These statics are shared by every GoatController. speed is also the step size of each
    /// movement per fixed step.
    /// </summary>
    public static float speed = 2;
    static float bar = 0.4f;
    static float range = 40;
    static float moveRange = 40;
    static float shakeRange = 40;
    static float jumpRange = 20;
    float degreeX = 1;
    float degreeY = 1;

    float up = -1;
    bool shake = false;
    bool nod = false;
    bool jump = false;

    double level;
    double tempo;

    /// <summary>
    /// Computed once from the starting statics: 0.4 / 40 * 2 / 2 = 0.01. It does not follow later
    /// changes.
    /// </summary>
    float interval = bar / moveRange * 2 / speed;
    float max;
    float jumpMax;
    float oriY;

    bool normalMode;
    /// <summary>
    /// Keys pressed since the last physics step. A key press lasts one frame, and a frame may run
    /// no physics step or several, so Update gathers the presses and FixedUpdate takes each once.
    /// </summary>
    readonly HashSet<string> keysDown = new HashSet<string>();

    float nextTime;
    // Use this for initialization
    void Start()
    {
        //1: nod
        //2: shake
        //3: jump
    }

    void Update()
    {
        foreach (string key in new[] { "1", "2", "3", "q" })
        {
            if (Input.GetKeyDown(key))
                keysDown.Add(key);
        }
    }

    // Called once per fixed time step
    void FixedUpdate()
    {
        // Read every step, so a mode switch takes effect on the next fixed step.
        normalMode = MusicController.normalMode;

        //if normal mode, operate the progress by pressing guide map
        if (keysDown.Contains("1") && normalMode)
        {
            // A movement starts only if neither of the other two is running. bar and the Animator
            // change either way.
            if (!shake && !jump)
            {
                nod = true;
            }
            bar = 0.6f; // slower speed
            // The Animator is switched off so it does not override the rotations and positions set
            // here.
            gameObject.GetComponent<Animator>().enabled = false;
        }

        if (keysDown.Contains("2") && normalMode)
        {
            if (!nod && !jump)
            {
                shake = true;
            }
            bar = 2.4f;
            gameObject.GetComponent<Animator>().enabled = false;
        }

        if (keysDown.Contains("3") && normalMode)
        {
            if (!nod && !shake)
            {
                jump = true;
            }
            bar = 0.4f;
            gameObject.GetComponent<Animator>().enabled = false;
        }

        // if not normal mode, operate the progress by pressing key by self
        if (keysDown.Contains("1") && !normalMode)
        {
            if (!shake && !jump)
            {
                nod = true;
            }
            bar = 0.6f; // slower speed
            gameObject.GetComponent<Animator>().enabled = false;
        }

        if (keysDown.Contains("2") && !normalMode)
        {
            if (!nod && !jump)
            {
                shake = true;
            }
            bar = 2.4f;
            gameObject.GetComponent<Animator>().enabled = false;
        }

        if (keysDown.Contains("3") && !normalMode)
        {
            if (!nod && !shake)
            {
                jump = true;
                // Crazy jump first tips the body to -90 on x and lifts it to 0.62. Jump then moves
                // from this height.
                transform.localEulerAngles = new Vector3(-90, transform.localEulerAngles.y, transform.localEulerAngles.z);
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.62f, gameObject.transform.position.z);
                oriY = 0;
            }
            bar = 0.4f;
            gameObject.GetComponent<Animator>().enabled = false;
        }

        if (keysDown.Contains("q"))
        {
            // q clears all movements and puts the height and x tilt back to 0.
            nod = false;
            shake = false;
            jump = false;
            oriY = 0;
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0f, gameObject.transform.position.z);
            gameObject.GetComponent<Animator>().enabled = true;
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);
        }
        keysDown.Clear();

        // Any non-zero tempo halves bar, so each movement runs twice as fast.
        tempo = MusicController.getTempo;
        if (nod)
        {
            moveRange = range;
            if (tempo == 0)
            {
                bar = 0.6f; // slower than normal, will use a little interval can get back to normal
            }
            else
            {
                bar = 0.3f; // slower than normal, will use a little interval can get back to normal
            }
        }
        if (shake)
        {
            moveRange = shakeRange;
            if (tempo == 0)
            {
                bar = 2.4f; // slower than normal, will use a little interval can get back to normal
            }
            else
            {
                bar = 1.2f; // slower than normal, will use a little interval can get back to normal
            }
        }
        if (jump)
        {
            moveRange = jumpRange;
            if (tempo == 0)
            {
                bar = 0.4f; // slower than normal, will use a little interval can get back to normal
            }
            else
            {
                bar = 0.2f; // slower than normal, will use a little interval can get back to normal
            }
        }
        // Sets the physics step for the whole game. Example: nod at tempo 0, level 0 gives 0.6 /
        // 10 * 2 / 2 = 0.06 s per step. range comes from the level block below, so a level change
        // applies one step late.
        Time.fixedDeltaTime = bar / moveRange * 2 / speed;

        // The key guards keep at most one flag set, so one branch runs, or none.
        if (nod && !shake && !jump) // "nod" on animation
        {
            if (normalMode)
            {
                Nod();
            }
            else
            {
                CrazyNod();
            }
        }

        if (!nod && shake && !jump) // "shake" on animation
        {
            if (normalMode)
            {
                Shake();
            }
            else
            { 
                CrazyShake();
            }
        }
        if (!nod && !shake && jump) // "jump" on animation
        {
            // Jump has no crazy variant, so both modes use it.
            Jump();
        }

        // level is a double, so anything other than exactly 0 to 3, such as 4 or 1.5, takes the
        // last branch.
        level = MusicController.getLevel;
        if (normalMode)
        {
            if (level == 0) // change the range by levels
            {
                max = 40;
                jumpMax = 20;
                jumpRange = 20;
                range = 10;
                shakeRange = 20;
            }
            else if(level == 1)
            {
                max = 40;
                jumpMax = 30;
                jumpRange = 30;
                range = 20;
                shakeRange = 40;
            }
            else if (level == 2)
            {
                max = 40;
                jumpMax = 40;
                jumpRange = 40;
                range = 30;
                shakeRange = 40;
            }
            else if (level == 3)
            {
                max = 60;
                jumpMax = 60;
                jumpRange = 60;
                range = 50;
                shakeRange = 60;
            }
            else
            {
                max = 80;
                jumpMax = 80;
                jumpRange = 80;
                range = 80;
                shakeRange = 80;
            }
        }
        else
        {
            // Crazy mode differs only in a much wider shakeRange.
            if (level == 0) // change the range by levels
            {
                max = 40;
                jumpMax = 20;
                jumpRange = 20;
                range = 10;
                shakeRange = 100;
            }
            else if (level == 1)
            {
                max = 40;
                jumpMax = 30;
                jumpRange = 30;
                range = 20;
                shakeRange = 120;
            }
            else if (level == 2)
            {
                max = 40;
                jumpMax = 40;
                jumpRange = 40;
                range = 30;
                shakeRange = 140;
            }
            else if (level == 3)
            {
                max = 60;
                jumpMax = 60;
                jumpRange = 60;
                range = 50;
                shakeRange = 160;
            }
            else
            {
                max = 80;
                jumpMax = 80;
                jumpRange = 80;
                range = 80;
                shakeRange = 200;
            }
        }
        
    }

    // nod on "x axis"
    void Nod()
    {
        // Swings between speed + max - range and max. Example: level 1, max 40, range 20 reverses
        // at 22 and at 40, 2 degrees a step.
        float current = head.transform.localEulerAngles.x;
        // Mapping values above 180 to negative keeps a tilt below 0 from reading near 360 and
        // passing the max test.
        if (current > 180)
        {
            current = current - 360;
        }
        if (current >= max)
        {
            up = -1;
        }
        else if (current <= speed + (max - range))
        {
            up = 1;
        }
        degreeX = current + speed * up;
        head.transform.localEulerAngles = new Vector3(degreeX, 0, transform.localEulerAngles.z);

        nextTime += interval;
    }

    // shake around the "y axis", and with other cross movement
    void Shake()
    {
        Debug.Log(shakeRange);
        float current = head.transform.localEulerAngles.y;
        // Euler angles come back in 0 to 360. Mapping values above 180 to negative keeps the
        // limits symmetric around 0.
        if (current > 180)
        {
            current = current - 360;
        }
        // Example: shakeRange 40 swings y between -20 and 20.
        if (current >= shakeRange/2)
        {
            up = -1;
        }
        else if (current <= -1 * (shakeRange/2))
        {
            up = 1;
        }
        degreeY = current + speed * up;
        // x comes from the body, not the head, and z copies y so the head tilts with the shake.
        head.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, degreeY, degreeY);
        rightEar.transform.localEulerAngles = new Vector3(-100, transform.localEulerAngles.y, transform.localEulerAngles.z);
        leftEar.transform.localEulerAngles = new Vector3(-100, transform.localEulerAngles.y, transform.localEulerAngles.z);
    }

    // jump along the "y axis"
    void Jump()
    {
        float current = transform.position.y;
        // oriY counts in range units, apart from the real height, which moves speed / 40 per step.
        // Example: jumpRange 20 and speed 2 take oriY from 0 to 20 in 10 steps while y rises 0.5.
        if (oriY >= jumpMax)
        {
            up = -1;
        }
        if (oriY <= jumpMax - jumpRange)
        {
            up = 1;
        }
        oriY = oriY + speed * up;
        current = current + speed * up / 40;
        transform.position = new Vector3(transform.position.x, current, transform.position.z);
    }

    void CrazyNod()
    {
        // Rotates the whole body, not the head, between -range/2 and range/2, for example -5 to 5
        // at level 0.
        float current = transform.localEulerAngles.x;
        Debug.Log(current);
        if (current > 180) // 3D rotation will show as "360" degree on "x axis"
        {
            current = current - 360;
        }
        if (current >= range/2)
        {
            up = -1;
        }
        else if (current <= -1 * (range/2))
        {
            up = 1;
        }
        degreeX = current + speed * up;
        transform.localEulerAngles = new Vector3(degreeX, transform.localEulerAngles.y, transform.localEulerAngles.z);
    }

    void CrazyShake()
    {
        // Same swing as Shake without the ear pose. Crazy shakeRange of up to 200 gives up to 100
        // degrees each way.
        float current = head.transform.localEulerAngles.y;
        if (current > 180) // 3D rotation will show as "360" degree on "y axis"
        {
            current = current - 360;
        }
        if (current >= shakeRange / 2)
        {
            up = -1;
        }
        else if (current <= -1 * (shakeRange / 2))
        {
            up = 1;
        }
        degreeY = current + speed * up;
        head.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, degreeY, degreeY);
    }
}
