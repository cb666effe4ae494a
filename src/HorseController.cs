/*
 * Drives a horse model from the keyboard, in step with values read from MusicController. Update
 * records presses of 1, 2, 3 and q, and FixedUpdate turns them into one of three motions: nod,
 * shake or jump. q stops every motion and hands the model back to its Animator. Each physics tick
 * moves the active motion by speed, and the tick length is rewritten so one back-and-forth cycle
 * lasts bar seconds. The music level sets the amplitudes for later ticks, and normal mode chooses
 * between head motions and whole-body ones with wider shakes.
 */
using System.Collections.Generic;
using UnityEngine;

public class HorseController : MonoBehaviour
{
    public GameObject head;
    public GameObject leftEar;
    public GameObject rightEar;
    /// <summary>
    /// Step per tick, in degrees for swings; Jump divides it by 40 to get world units. It also
    /// divides the step time, so a larger value speeds the motion without changing how long one
    /// cycle lasts.
    /// </summary>
    public static float speed = 2;
    private static float bar = 0.4f;      // 拍子
    private static float range = 40;      // 幅
    private static float moveRange = 40;
    private static float shakeRange = 40;
    private static float jumpRange = 20;
    private float degreeX = 1;
    private float degreeY = 1;
    /// <summary>
    /// Shared by every motion, so a newly started motion keeps the direction the last one had.
    /// </summary>
    private float up = -1;                // 上げる入れる値
    private float interval = bar / moveRange * 2 / speed;         // 時間定義
    /// <summary>
    /// At most one of these is true, because each key starts its motion only while the other two
    /// are false.
    /// </summary>
    private bool shake, nod, jump;
    private double level;
    private double tempo;
    /// <summary>
    /// Upper pitch limit for Nod; range is how far below it the head swings.
    /// </summary>
    private float max;
    private float jumpMax;
    /// <summary>
    /// Jump counter in the same units as jumpRange, not a world height.
    /// </summary>
    private float oriY;
    private bool normalMode;
    /// <summary>
    /// Keys pressed since the last physics step. A key press lasts one frame, and a frame may run
    /// no physics step or several, so Update gathers the presses and FixedUpdate takes each once.
    /// </summary>
    private readonly HashSet<string> keysDown = new HashSet<string>();
    private float nextTime = 0f;

    // Start is called before the first frame update
    void Start()
    {
    }

    void Update()
    {
        // GetKeyDown is true only during the frame of the press, so the keys are polled every
        // frame.
        foreach (string key in new[] { "1", "2", "3", "q" })
        {
            if (Input.GetKeyDown(key))
                keysDown.Add(key);
        }
    }

    void FixedUpdate()
    {
        normalMode = MusicController.normalMode;


        // A key pressed while another motion runs leaves that motion alone but still resets bar
        // and stops the Animator from driving the model.
        if (keysDown.Contains("1") && normalMode)
        {
            if (!shake && !jump)
                nod = true;
            bar = 0.6f;
            gameObject.GetComponent<Animator>().enabled = false;

        }

        if (keysDown.Contains("2") && normalMode)
        {

            if (!nod && !jump)
                shake = true;
            bar = 2.4f;
            gameObject.GetComponent<Animator>().enabled = false;
        }

        if (keysDown.Contains("3") && normalMode)
        {
            if (!nod && !shake)
                jump = true;
            bar = 0.4f;
            gameObject.GetComponent<Animator>().enabled = false;
        }

        if (keysDown.Contains("1") && !normalMode)
        {
            if (!shake && !jump)
                nod = true;
            bar = 0.6f;
            gameObject.GetComponent<Animator>().enabled = false;
        }

        if (keysDown.Contains("2") && !normalMode)
        {

            if (!nod && !jump)
                shake = true;
            bar = 2.4f;
            gameObject.GetComponent<Animator>().enabled = false;
        }

        if (keysDown.Contains("3") && !normalMode)
        {
            if (!nod && !shake)
            {
                // In the non-normal mode a jump pitches the whole body to -90, lifts it to y 1 and
                // restarts the counter from its floor.
                jump = true;
                // 更改角度
                transform.localEulerAngles = new Vector3(-90, transform.localEulerAngles.y, transform.localEulerAngles.z);

                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 1, gameObject.transform.position.z);
                oriY = 0;
            }
            bar = 0.4f;
            gameObject.GetComponent<Animator>().enabled = false;
        }



        // q clears all motions, drops the body to y 0, restores pitch 0 and turns the Animator
        // back on.
        if (keysDown.Contains("q"))
        {
            nod = false;
            shake = false;
            jump = false;
            oriY = 0;

            gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0, gameObject.transform.position.z);
            gameObject.GetComponent<Animator>().enabled = true;

            // 更改角度
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);
        }
        // Cleared only after every block has tested the keys of this tick.
        keysDown.Clear();


        tempo = MusicController.getTempo;


        // A nonzero tempo halves bar, so the motion cycles twice as fast.
        if (nod)
        {
            moveRange = range;
            if (tempo == 0)
                bar = 0.6f;
            else
                bar = 0.3f;
        }
        if (shake)
        {
            moveRange = shakeRange;
            if (tempo == 0)
                bar = 2.4f;
            else
                bar = 1.2f;
        }

        if (jump)
        {
            moveRange = jumpRange;
            if (tempo == 0)
                bar = 0.4f;
            else
                bar = 0.2f;
        }

        // Sets the engine-wide physics step so that one full swing of 2 × moveRange / speed ticks
        // lasts bar seconds. Example: a level 0 nod at tempo 0 has bar 0.6 and moveRange 10, which
        // gives 0.6 / 10 × 2 / 2 = 0.06 s, and ten such ticks make 0.6 s.
        Time.fixedDeltaTime = bar / moveRange * 2 / speed;

        // Only the one active motion runs; jump uses Jump in both modes.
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
            Jump();


        // The ranges chosen here feed the next tick's moveRange and step time, so a level change
        // takes effect one tick late.
        level = MusicController.getLevel;
        // Levels 0 to 3 pick growing amplitudes, and any other value, negatives included, takes
        // the widest set. The non-normal branch differs only in its much wider shakeRange.
        if (normalMode)
        {
            if (level == 0)
            {
                max = 40;
                jumpMax = 20;
                jumpRange = 20;
                range = 10;
                shakeRange = 20;

            }
            else if (level == 1)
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
            if (level == 0)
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

    /// <summary>
    /// Example at level 0 (max 40, range 10): at 40 or above the pitch turns down, and at speed +
    /// 30 = 32 or below it turns up. The head therefore moves in steps of 2 between about 32 and
    /// 40, and its roll copies the body's roll.
    /// </summary>
    private void Nod()
    {
        // Euler x comes back in 0..360; angles above 180 are taken as negative, so a head pitched
        // just below zero is not read as nearly 360.
        float angle = head.transform.localEulerAngles.x;
        if (angle > 180)
            angle -= 360;
        if (angle >= max)
        {
            up = -1;
        }
        else
        {
            if (angle <= (speed + (max - range)))
                up = 1;
        }
        degreeX = angle + speed * up;

        head.transform.localEulerAngles = new Vector3(degreeX, 0, transform.localEulerAngles.z);


        nextTime += interval;
    }

    /// <summary>
    /// Swings head yaw between -shakeRange/2 and +shakeRange/2, copies the yaw into roll, and holds
    /// both ears at pitch -100.
    /// </summary>
    private void Shake()
    {
        Debug.Log(shakeRange);

        float angle = head.transform.localEulerAngles.y;
        if (angle > 180)
            angle -= 360;
        if (angle >= shakeRange / 2)
        {
            up = -1;
        }
        else
        {
            if (angle <= -shakeRange / 2)
                up = 1;
        }
        degreeY = angle + speed * up;

        head.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, degreeY, degreeY);

        rightEar.transform.localEulerAngles = new Vector3(-100, transform.localEulerAngles.y, transform.localEulerAngles.z);

        leftEar.transform.localEulerAngles = new Vector3(-100, transform.localEulerAngles.y, transform.localEulerAngles.z);
    }

    /// <summary>
    /// oriY reverses at jumpMax and at jumpMax - jumpRange, which is 0 at every level, while the
    /// body's y moves by 0.05 per tick. Example at level 0: 10 ticks take oriY from 0 to 20 and
    /// lift the body 0.5.
    /// </summary>
    private void Jump()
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
    /// Pitches the whole body, not the head, between -range/2 and +range/2, which is ±5 degrees at
    /// level 0.
    /// </summary>
    private void CrazyNod()
    {
        float angle = transform.localEulerAngles.x;
        Debug.Log(angle);
        if (angle > 180)
            angle -= 360;
        if (angle >= range / 2)
        {
            up = -1;
        }
        else
        {
            if (angle <= -range / 2)
                up = 1;
        }
        degreeX = angle + speed * up;

        transform.localEulerAngles = new Vector3(degreeX, transform.localEulerAngles.y, transform.localEulerAngles.z);
    }

    /// <summary>
    /// Gives the same yaw swing as Shake but leaves the ears alone.
    /// </summary>
    private void CrazyShake()
    {
        float angle = head.transform.localEulerAngles.y;
        if (angle > 180)
            angle -= 360;
        if (angle >= shakeRange / 2)
        {
            up = -1;
        }
        else
        {
            if (angle <= -shakeRange / 2)
                up = 1;
        }
        degreeY = angle + speed * up;

        head.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, degreeY, degreeY);
    }
}
