/*
 * Drives one animal rig from the keyboard and from MusicController's mode, tempo and level. Update
 * records presses of 1, 2, 3 and q. Each FixedUpdate turns them into a reset or into one of three
 * mutually exclusive moves: nod, shake or jump. It then retunes the physics step so that a full
 * sweep lasts about bar seconds, advances the active move by one step, and reloads the level's
 * limits for the next step. The sweep limits and timing are static, so every BullController
 * instance reads and writes the same values.
 */
using System.Collections.Generic;
using UnityEngine;

public class BullController : MonoBehaviour
{
    public GameObject head;
    public GameObject leftEar;
    public GameObject rightEar;
    /// <summary>
    /// Step size of every move: degrees per physics step for nod and shake, and oriY units per step
    /// for jump. It is also the divisor in the fixedDeltaTime formula.
    /// </summary>
    public static float speed = 2f;
    /// <summary>
    /// Target seconds for one full back-and-forth sweep; FixedUpdate overwrites it from the active
    /// move and the tempo before using it.
    /// </summary>
    private static float bar = 0.4f;
    private static float range = 40;
    private static float moveRange = 40;
    private static float shakeRange = 40;
    private static float jumpRange = 20;
    private float degreeX = 1;
    private float degreeY = 1;
    /// <summary>
    /// Sweep direction, +1 or -1, kept between steps and shared by all moves, so a move flips it
    /// only at a limit and otherwise keeps going.
    /// </summary>
    private float up = -1;
    private bool shake = false;
    private bool nod = false;
    private bool jump = false;
    private double level, tempo;
    private float max;
    private float jumpMax;
    /// <summary>
    /// Jump progress in the same units as jumpMax, kept apart from the real height; Jump turns
    /// around on it, so it is zeroed wherever the body is put back at its start height.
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
    /// Order matters: key presses first, then tempo and fixedDeltaTime, then one step of the move,
    /// and the level table last, so a level change takes effect on the next step.
    /// </summary>
    void FixedUpdate()
    {
        normalMode = MusicController.normalMode;
        // A key starts its move only when no other move is running, so at most one of nod, shake
        // and jump is true; a different key pressed mid-move only rewrites bar and disables the
        // Animator.
        if (keysDown.Contains("1") && normalMode)
        {
            if(!shake && !jump)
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
            if(!shake && !jump)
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
        // In crazy mode a starting jump first turns the body to -90 degrees on x, places it at
        // height 1.12 and zeroes oriY, so the counter starts from the bottom of the sweep.
        if (keysDown.Contains("3") && !normalMode)
        {
            if (!nod && !shake)
            {
                jump = true;
                transform.localEulerAngles = new Vector3(-90, transform.localEulerAngles.y, transform.localEulerAngles.z);
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 1.12f, gameObject.transform.position.z);
                oriY = 0;
            }
            bar = 0.4f;
            GetComponent<Animator>().enabled = false;
        }
        // Stops any move, zeroes oriY, puts the body at height 0 with x rotation 0 and re-enables
        // the Animator; head and ear angles are left as they are.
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
        keysDown.Clear();
        
        // A nonzero tempo halves bar for the active move: nod goes from 0.6 to 0.3, shake from 2.4
        // to 1.2 and jump from 0.4 to 0.2. With no move active, bar and moveRange keep their last
        // values.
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
        // Sets the global physics step so that one full swing, moveRange / speed steps each way,
        // takes about bar seconds. Example: nod at level 1 with nonzero tempo gives
        // 0.3 / 20 * 2 / 2 = 0.015 s.
        Time.fixedDeltaTime = ((bar / moveRange) * 2 / speed);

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

        // Any level other than exactly 0, 1, 2 or 3 falls to the last branch. range uses integer
        // math: 40 / 4 is 10, so levels 0 to 3 give 10, 20, 30 and 50.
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
    /// Swings the head pitch between max and speed + max - range. Example at level 1, with max 40,
    /// range 20 and speed 2: from pitch 0 the head climbs by 2 per step until it reaches 40, turns
    /// down, and turns up again at 22.
    /// </summary>
    void Nod()
    {
        float ori = head.transform.localEulerAngles.x;
        // Wraps the angle to the -180..180 range, as the other moves do, so a head pitched just
        // below zero is not read as nearly 360.
        if (ori > 180f)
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
    /// Yaws the head between -shakeRange/2 and +shakeRange/2, logging shakeRange each step. At
    /// normal level 1 that is ±20, which takes 40 steps of 2 degrees for one full back-and-forth.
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
    /// Moves the body by speed / 40, or 0.05 world units, per step while oriY runs between jumpMax
    /// - jumpRange and jumpMax; every level table sets the lower limit to 0. At level 1, oriY
    /// climbs from 0 to 30 in 15 steps, lifting the body 0.75, then comes back down.
    /// </summary>
    void Jump()
    {
        float ori = transform.position.y;
        if (oriY >= jumpMax)
        {
            up = -1;
        }
        if(oriY<=jumpMax-jumpRange)
        {
            up = 1;
        }
        oriY += speed * up;
        ori += speed * up / 40;
        transform.position = new Vector3(transform.position.x, ori, transform.position.z);
    }

    /// <summary>
    /// Crazy-mode nod: pitches the whole body, not the head, between -range/2 and +range/2 and logs
    /// the angle each step; at level 2, range 30 gives ±15.
    /// </summary>
    void CrazyNod()
    {
        float ori = transform.localEulerAngles.x;
        Debug.Log(ori);
        if(ori>180f)
        {
            ori -= 360;
        }
        if (ori >=  range / 2)
        {
            up = -1;
        }
        else if (ori <= -range / 2 )
        {
            up = 1;
        }

        degreeX = ori + speed * up;
        transform.localEulerAngles = new Vector3(degreeX, transform.localEulerAngles.y, transform.localEulerAngles.z);
    }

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
