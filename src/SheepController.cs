/*
 * Drives a model's head, ears and body through a nod, a shake or a jump, chosen by the keys 1, 2
 * and 3, while q stops the motion and returns control to the Animator. Update records key presses,
 * and FixedUpdate handles them in a fixed order. FixedUpdate then derives the step length from the
 * active motion and the MusicController tempo and advances that motion by one step. Last, it loads
 * motion limits from the MusicController level and mode for the following step. The static fields
 * are shared by all SheepController instances, and the up field is shared by all three motions.
 */
using System.Collections.Generic;
using UnityEngine;

public class SheepController : MonoBehaviour {

    public GameObject head;
    public GameObject leftEar;
    public GameObject rightEar;

    /// <summary>
    /// The step size of every motion. It also divides the step-time formula, so a full swing lasts
    /// 4 * bar / speed² seconds: bar at speed 2, and bar / 4 at speed 4.
    /// </summary>
    public static float speed = 2;
    /// <summary>
    /// These statics hold one value per class rather than per object, so several sheep would
    /// overwrite each other's bar and limits.
    /// </summary>
    private static float bar = 0.4f;
    private static float range = 40;
    private static float moveRange = 40;
    private static float shakeRange = 40;
    private static float jumpRange = 20;
    private float degreeX = 1;
    private float degreeY = 1;
    /// <summary>
    /// Sign of the next step, +1 or -1. It is never reset, so after q or a change of motion the
    /// next motion begins in the direction the last one left.
    /// </summary>
    private float up = -1;
    private bool shake = false;
    private bool nod = false;
    private bool jump = false;
    private double level;
    private double tempo;
    /// <summary>
    /// max caps Nod's pitch and jumpMax caps the jump counter. Both stay zero until the level table
    /// first runs at the end of FixedUpdate.
    /// </summary>
    private float max;
    private float jumpMax;
    /// <summary>
    /// Jump counter in speed units. The body's y changes by 1/40 of each counter change, so a
    /// counter rising from 0 to 40 lifts the body 1.
    /// </summary>
    private float oriY;
    /// <summary>
    /// Set once, when the object is created, from the starting statics: 0.4 / 40 * 2 / 2 = 0.01.
    /// Later changes to those statics leave it as it is.
    /// </summary>
    private float interval = bar / moveRange * 2 / speed;
    private bool normalMode;
    /// <summary>
    /// Keys pressed since the last physics step. A key press lasts one frame, and a frame may run
    /// no physics step or several, so Update gathers the presses and FixedUpdate takes each once.
    /// </summary>
    private readonly HashSet<string> keysDown = new HashSet<string>();
    private float nextTime;

    // Use this for initialization
    void Start()
    {

    }
	
    void Update()
    {
        foreach (string key in new[] { "1", "2", "3", "q" })
        {
            if (Input.GetKeyDown(key))
                keysDown.Add(key);
        }
    }

	// Update is called once per frame
	void FixedUpdate ()
    {
        normalMode = MusicController.normalMode;
        // A motion flag turns on only while the other two are off, and the checks run 1, 2, 3. A
        // shake already running therefore ignores key 1, though bar is still set to 0.6 before the
        // shake branch below replaces it.
        if (keysDown.Contains("1") && normalMode == true)
        {
            if (shake == false && jump == false)
            {
                nod = true;
            }
            bar = 0.6f;
            gameObject.GetComponent<Animator>().enabled = false;
        }

        if (keysDown.Contains("2") && normalMode == true)
        {
            if (nod == false && jump == false)
            {
                shake = true;
            }
            bar = 2.4f;
            gameObject.GetComponent<Animator>().enabled = false;
        }

        if (keysDown.Contains("3") && normalMode == true)
        {
            if (nod == false && shake == false)
            {
                jump = true;
            }
            bar = 0.4f;
            gameObject.GetComponent<Animator>().enabled = false;
        }

        // These crazy-mode blocks act like the normal ones; only key 3 differs.
        if (keysDown.Contains("1") && normalMode == false)
        {
            if (shake == false && jump == false)
            {
                nod = true;
            }
            bar = 0.6f;
            gameObject.GetComponent<Animator>().enabled = false;
        }

        if (keysDown.Contains("2") && normalMode == false)
        {
            if (nod == false && jump == false)
            {
                shake = true;
            }
            bar = 2.4f;
            gameObject.GetComponent<Animator>().enabled = false;
        }

        if (keysDown.Contains("3") && normalMode == false)
        {
            // A crazy jump begins with the body pitched to -90, raised to 0.6 and the counter
            // zeroed.
            if (nod == false && shake == false)
            {
                jump = true;
                transform.localEulerAngles = new Vector3(-90, transform.localEulerAngles.y, transform.localEulerAngles.z);
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.6f, gameObject.transform.position.z);
                oriY = 0;
            }
            bar = 0.4f;
            gameObject.GetComponent<Animator>().enabled = false;
        }

        // Runs after the number keys, so q pressed with any of them leaves every flag off. The
        // body returns to height 0 and pitch 0.
        if (keysDown.Contains("q"))
        {
            nod = false;
            shake = false;
            jump = false;
            oriY = 0;
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0, gameObject.transform.position.z);
            gameObject.GetComponent<Animator>().enabled = true;
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);
        }
        // Without this clear, a press would restart its motion on every later step.
        keysDown.Clear();

        // bar and moveRange are picked from the running motion, so they replace the values a key
        // set this step. A nonzero tempo halves bar.
        tempo = MusicController.getTempo;
        if (nod == true)
        {
            moveRange = range;
            // Tempo is a double tested for exact zero.
            if (tempo == 0)
            {
                bar = 0.6f;
            } else
            {
                bar = 0.3f;
            }
        }
        if (shake == true)
        {
            moveRange = shakeRange;
            if (tempo == 0)
            {
                bar = 2.4f;
            }
            else
            {
                bar = 1.2f;
            }
        }
        if (jump == true)
        {
            moveRange = jumpRange;
            if (tempo == 0)
            {
                bar = 0.4f;
            }
            else
            {
                bar = 0.2f;
            }
        }
        // This writes the global physics step, which the pig also sets. With speed 2, one full
        // back-and-forth lasts bar seconds for any moveRange. For a shake at shakeRange 40 with bar
        // 2.4, that is 0.06 s steps, 20 steps per side.
        Time.fixedDeltaTime = bar / moveRange * 2 / speed;

        // When no flag is set, no motion method runs.
        if (nod == true && shake == false && jump == false)
        {
            if (normalMode == true)
            {
                Nod();
            } else
            {
                CrazyNod();
            }
        }

        if (nod == false && shake == true && jump == false)
        {
            if (normalMode == true)
            {
                Shake();
            }
            else
            {
                CrazyShake();
            }
        }

        // Jump runs in both modes; only its start in the key 3 block differs by mode.
        if (nod == false && shake == false && jump == true)
        {
            Jump();
        }

        // These limits apply from the next step on. Any level other than exactly 0, 1, 2 or 3
        // falls to the final branch.
        level = MusicController.getLevel;

        if (normalMode == true)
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
        } else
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
    /// Raises and lowers the head's pitch by speed per step between speed + (max - range) and max.
    /// At level 3 (max 60, range 50) the pitch turns at 12 and at 60. Yaw is forced to 0 and roll
    /// copied from the body.
    /// </summary>
    private void Nod()
    {
        float beforeX = head.transform.localEulerAngles.x;
        // Angles above 180 are taken as negative before comparing.
        if (beforeX > 180) beforeX -= 360;

        if (beforeX >= max)
        {
            up = -1;
        }
        else if (beforeX <= speed + (max - range))
        {
            up = 1;
        }
        degreeX = beforeX + speed * up;
        head.transform.localEulerAngles = new Vector3(degreeX, 0, transform.localEulerAngles.z);
        nextTime = nextTime + interval;
    }

    /// <summary>
    /// Moves the head's yaw between -shakeRange/2 and shakeRange/2, mirrors it into roll and copies
    /// the body's pitch. It also pins both ears at pitch -100 and logs shakeRange each step. At
    /// level 3 the head swings from -30 to 30.
    /// </summary>
    private void Shake()
    {
        Debug.Log(shakeRange);
        float beforeY = head.transform.localEulerAngles.y;
        if (beforeY > 180) beforeY -= 360;

        if (beforeY >= shakeRange / 2)
        {
            up = -1;
        }
        else if (beforeY <= -shakeRange / 2)
        {
            up = 1;
        }
        degreeY = beforeY + speed * up;
        head.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, degreeY, degreeY);
        rightEar.transform.localEulerAngles = new Vector3(-100, transform.localEulerAngles.y, transform.localEulerAngles.z);
        leftEar.transform.localEulerAngles = new Vector3(-100, transform.localEulerAngles.y, transform.localEulerAngles.z);
    }

    /// <summary>
    /// Steps the counter oriY between jumpMax - jumpRange and jumpMax and moves the body by speed /
    /// 40 each step. Both checks are plain ifs, so the upward one wins when both hold. With jumpMax
    /// 20 the body rises 0.5 over 10 steps, then falls back.
    /// </summary>
    private void Jump()
    {
        float y = transform.position.y;
        if (oriY >= jumpMax)
        {
            up = -1;
        }
        
        if (oriY <= jumpMax - jumpRange)
        {
            up = 1f;
        }

        oriY = oriY + speed * up;
        y = y + speed * up / 40;
        transform.position = new Vector3(transform.position.x, y, transform.position.z);
    }

    /// <summary>
    /// Rocks the whole body's pitch between -range/2 and range/2, at level 0 from -5 to 5, and logs
    /// the pitch each step.
    /// </summary>
    private void CrazyNod()
    {
        float beforeX = transform.localEulerAngles.x;
        Debug.Log(beforeX);
        if (beforeX > 180) beforeX -= 360;

        if (beforeX >= range / 2)
        {
            up = -1;
        }
        else if (beforeX <= -range / 2)
        {
            up = 1;
        }
        degreeX = beforeX + speed * up;
        transform.localEulerAngles = new Vector3(degreeX, transform.localEulerAngles.y, transform.localEulerAngles.z);
    }

    /// <summary>
    /// Sweeps the head's yaw and roll like Shake over crazy mode's wider shakeRange without
    /// touching the ears; at shakeRange 140 it swings from -70 to 70.
    /// </summary>
    private void CrazyShake()
    {
        float beforeY = head.transform.localEulerAngles.y;
        if (beforeY > 180) beforeY -= 360;

        if (beforeY >= shakeRange / 2)
        {
            up = -1;
        }
        else if (beforeY <= -shakeRange / 2)
        {
            up = 1;
        }
        degreeY = beforeY + speed * up;
        head.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, degreeY, degreeY);
    }
}
