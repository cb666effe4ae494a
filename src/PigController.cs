/*
 * Plays one of three looping motions on a model: a head nod, a head shake with the ears raised, or
 * a body jump. Update only records the keys 1, 2, 3 and q. FixedUpdate then acts on those keys,
 * picks the step length from the active motion and the MusicController tempo, and runs one step of
 * that motion. Last, it reloads the motion limits from the MusicController level and mode. Because
 * that reload comes after the motion step, a level change first shows on the next step. The static
 * fields hold one value for every PigController.
 */
using System.Collections.Generic;
using UnityEngine;

public class PigController : MonoBehaviour {

    public GameObject head;
    public GameObject leftEar;
    public GameObject rightEar;

    /// <summary>
    /// The amount each motion advances per physics step, and also a divisor in the step-time
    /// formula. A full swing lasts 4 * bar / speed² seconds, so raising speed to 4 would make a
    /// swing take bar / 4.
    /// </summary>
    public static float speed = 2;
    /// <summary>
    /// Static, so bar, range, moveRange, shakeRange and jumpRange each hold one value for the whole
    /// class, and whichever instance runs FixedUpdate last decides them.
    /// </summary>
    private static float bar = 0.4f;
    private static float range = 40;
    private static float moveRange = 40;
    private static float shakeRange = 40;
    private static float jumpRange = 20;
    private float degreeX = 1;
    private float degreeY = 1;
    /// <summary>
    /// Direction of the running motion, +1 or -1. One field serves all motions and neither q nor a
    /// switch of motion resets it, so a new motion starts in whatever direction the last one left.
    /// </summary>
    private float up = -1;
    private bool shake = false;
    private bool nod = false;
    private bool jump = false;
    private double level;
    private double tempo;
    /// <summary>
    /// Upper pitch limit for Nod, and jumpMax is the top of the jump counter. Both are zero until
    /// the first FixedUpdate reaches the level table.
    /// </summary>
    private float max;
    private float jumpMax;
    /// <summary>
    /// Jump's height counter, in the same units as speed. The body's y moves 1/40 of each change,
    /// so a counter climbing from 0 to 20 lifts the body 0.5.
    /// </summary>
    private float oriY;
    /// <summary>
    /// Computed once from the starting statics: 0.4 / 40 * 2 / 2 = 0.01. Later changes to bar or
    /// moveRange do not update it.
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
        // The key blocks run in order, and a motion flag is set only when the other two are off.
        // If 1 and 2 arrive in the same step, nod is set, and shake's check then sees nod and
        // stays off. bar is still written when the flag is refused, and once a flag is on only q
        // clears it.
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

        // The crazy-mode blocks match the normal ones except for key 3.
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
            // Starting a crazy jump tips the body to -90 pitch, sets its height to 0.7 and zeroes
            // the counter, so Jump climbs from there.
            if (nod == false && shake == false)
            {
                jump = true;
                transform.localEulerAngles = new Vector3(-90, transform.localEulerAngles.y, transform.localEulerAngles.z);
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.7f, gameObject.transform.position.z);
                oriY = 0;
            }
            bar = 0.4f;
            gameObject.GetComponent<Animator>().enabled = false;
        }

        // q is checked after the number keys, so pressing it together with one of them ends with
        // every motion off. It also re-enables the Animator that each number key disabled.
        if (keysDown.Contains("q"))
        {
            nod = false;
            shake = false;
            jump = false;
            oriY = 0;
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0, gameObject.transform.position.z);
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);
            gameObject.GetComponent<Animator>().enabled = true;
        }
        // Clearing here makes each gathered press act in exactly one physics step.
        keysDown.Clear();

        // The active motion's bar and moveRange override whatever a key press set above.
        tempo = MusicController.getTempo;
        if (nod == true)
        {
            moveRange = range;
            // Tempo is compared exactly with zero, so any other value, negative included, halves
            // bar; for a nod that is 0.6 to 0.3.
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
        // Time.fixedDeltaTime is global, so this sets the physics step for the whole scene, and
        // the sheep writes it too. With speed 2, a full swing there and back takes bar seconds
        // whatever moveRange is. A nod at range 20 with bar 0.6 gives 0.03 s steps and 10 steps
        // each way.
        Time.fixedDeltaTime = bar / moveRange * 2 / speed;

        // Each motion runs only when its flag alone is set. With no flag set nothing moves, yet
        // the step time above is still written from the last bar and moveRange.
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

        // Jump has no crazy variant; the mode only changes how key 3 starts it.
        if (nod == false && shake == false && jump == true)
        {
            Jump();
        }

        // Levels are matched by exact comparison, and any value other than 0, 1, 2 or 3 takes the
        // last branch, where every limit is 80.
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
    /// Pitches the head between speed + (max - range) and max in steps of speed. At level 1 (max
    /// 40, range 20) the lower turn point is 22, so the pitch climbs 24, 26 … 40, then falls back
    /// to 22 and turns again. The head's yaw is forced to 0 and its roll copied from the body.
    /// </summary>
    private void Nod()
    {
        // Angles above 180 are taken as negative before comparing, so a head pitched just below
        // zero is not read as nearly 360.
        float beforeX = head.transform.localEulerAngles.x;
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
    /// Swings the head between -shakeRange/2 and shakeRange/2, writes the same angle to yaw and
    /// roll, and copies the body's pitch. At shakeRange 40 it swings from -20 to 20. Each step also
    /// sets both ears to pitch -100 with the body's yaw and roll, and logs shakeRange.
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
    /// Moves oriY between jumpMax - jumpRange and jumpMax and shifts the body's y by speed / 40 per
    /// step to match. The two checks are separate ifs, so when both hold the upward one wins. Every
    /// level sets jumpMax equal to jumpRange, so the counter starts from 0. At level 1 that is 15
    /// steps of 0.05, lifting the body 0.75.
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
    /// Pitches the whole body, not the head, between -range/2 and range/2; at level 2 (range 30)
    /// that is -15 to 15. It logs the raw pitch before unwrapping.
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
    /// Sweeps like Shake over the wider crazy shakeRange but leaves the ears as they are. With the
    /// last branch's shakeRange of 200, the head swings from -100 to 100.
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
