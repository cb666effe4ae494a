/*
 * Drives a ChucK audio instance from Unity key presses and, in one mode, cycles a light through
 * the colour wheel. Keys 1, 2 and 3 each send one of three ChucK programs to the ChuckSubInstance
 * on this GameObject. The static normalMode flag, toggled by key 0, picks between a plain variant
 * and a pitch-shifted variant of each program. After a launch, readyToPlay blocks further launches
 * until Q is pressed. Every frame, Update asks ChucK for the globals level and tempo, and the two
 * callbacks built in Start copy the replies into the static getLevel and getTempo fields. While
 * normalMode is false, ChangeColor moves the colour of the Light lt by one step per frame.
 */
using UnityEngine;

/// <summary>
/// Expects a ChuckSubInstance on the same GameObject and a Light in lt. Start fills in myChuck and
/// the two callback handles, and Update relies on them from its first call. Unity runs Start before
/// the first Update of an enabled component, so that order holds without extra checks.
/// </summary>
public class MusicController : MonoBehaviour
{
    /// <summary>
    /// Cached in Start and used only for the per-frame GetFloat polls. The launch blocks look the
    /// same component up again with GetComponent, which returns the ChuckSubInstance on this
    /// GameObject as well.
    /// </summary>
    private ChuckSubInstance myChuck;
    /// <summary>
    /// Built once in Start and reused on every frame's GetFloat request for level. Replies through
    /// this handle end up in GetLevelCallbackFunction.
    /// </summary>
    private Chuck.FloatCallback myGetLevelCallback;
    /// <summary>
    /// Same as the level handle, but for the tempo global, whose replies go to
    /// GetTempoCallbackFunction.
    /// </summary>
    private Chuck.FloatCallback myGetTempoCallback;

    /// <summary>
    /// The key-0 handler in Update resets this light to white when cycling mode ends. ChangeColor
    /// writes it on every frame while the mode is off.
    /// </summary>
    public Light lt;
    /// <summary>
    /// Public and static, so the mode is shared by every MusicController and can be read without a
    /// reference to one. True selects the unshifted ChucK programs and leaves the light alone.
    /// False selects the shifted variants and turns on colour cycling. Toggling it does not change
    /// a program that is already running; it only decides which variant the next launch sends.
    /// </summary>
    public static bool normalMode = true;
    /// <summary>
    /// Guard against stacking programs. Each of the six launch blocks sets it false, and only the Q
    /// key sets it back. At most one launch can therefore happen between two presses of Q, plus the
    /// very first launch of a session.
    /// </summary>
    private bool readyToPlay = true;

    /// <summary>
    /// Frame counter for ChangeColor, kept in 0..1535. Six bands of 256 values decide which colour
    /// channel moves. It is not reset when cycling stops, so the next cycling period resumes from
    /// the same point in the wheel.
    /// </summary>
    int i = 0;
    /// <summary>
    /// Red, green and blue on a 0 to 255 scale, stepped by one per call in ChangeColor. Like i,
    /// they keep their values while cycling is off.
    /// </summary>
    float r;
    /// <summary>
    /// Starts at 0, and the first band raises it by one per frame from there.
    /// </summary>
    float g;
    /// <summary>
    /// Starts at 0, but the first band sets it to 255 on the very first call, so the cycle starts
    /// from blue.
    /// </summary>
    float b;
    /// <summary>
    /// Latest value of the ChucK global level, written only by GetLevelCallbackFunction. The ChucK
    /// programs derive it from their volumn variable: 0.2 gives 0 and 0.4 gives 1, up to 1.0, which
    /// gives 4. Being public static, it can be read without a reference to this component.
    /// </summary>
    public static double getLevel;
    /// <summary>
    /// Latest value of the ChucK global tempo, written only by GetTempoCallbackFunction. The
    /// programs set it to 0 for their slow setting and 1 for their fast one.
    /// </summary>
    public static double getTempo;
    /// <summary>
    /// Looks up the ChucK instance and wraps both reply handlers as ChucK float callbacks. All
    /// three must exist before the first GetFloat call in Update.
    /// </summary>
    void Start()
    {
        // If the GameObject has no ChuckSubInstance, this is null and Update throws at its first
        // GetFloat call on every frame.
        myChuck = GetComponent<ChuckSubInstance>();
        // CreateGetFloatCallback turns the C# method into the callback type that GetFloat takes.
        // Storing the result lets every frame reuse one handle instead of building a new one.
        myGetLevelCallback = myChuck.CreateGetFloatCallback(GetLevelCallbackFunction);
        // Kept separate from the level handle because each GetFloat request names one global and
        // needs its own reply target.
        myGetTempoCallback = myChuck.CreateGetFloatCallback(GetTempoCallbackFunction);
    }
    /// <summary>
    /// Runs once per frame in a fixed order: poll the two globals, step the light if cycling,
    /// handle the mode toggle, try the six launch keys, then check Q. Every launch check requires
    /// readyToPlay, and the first block that fires clears it before the later ones are tested. At
    /// most one program can therefore start on any frame, even if several number keys go down
    /// together.
    /// </summary>
    void Update()
    {
        // Requests the current value of the ChucK global float level. The answer comes back
        // through myGetLevelCallback rather than as a return value, so getLevel holds whatever the
        // most recent reply delivered. The name must match the global declared in the ChucK
        // programs.
        myChuck.GetFloat("level", myGetLevelCallback);
        // Same request for the global tempo, answered through myGetTempoCallback into getTempo.
        myChuck.GetFloat("tempo", myGetTempoCallback);

        // Tested before the key-0 toggle below. On the frame that turns cycling on, the colour
        // first moves one frame later. On the frame that turns it off, one last step runs before
        // the light is set to white.
        if (normalMode == false)
        {
            // One colour step per frame, so how fast the cycle turns depends on the frame rate.
            ChangeColor();
        }

        // Key 0 flips the mode on the frame it goes down. Holding it does not repeat the flip,
        // because GetKeyDown is true only on the press frame.
        if (Input.GetKeyDown("0"))
        {
            if (normalMode == true)
            {
                // Cycling begins on the next frame and continues from the saved i, r, g and b.
                normalMode = false;
            } else
            {
                normalMode = true;
                // Unity converts the Vector4 to a Color, so this sets the light to opaque white.
                // Only the light changes: r, g, b and i keep their values for the next cycling
                // period.
                lt.color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);

            }
        }
        // Key 1 in normal mode sends the first program, which pairs two Rhodey voices with a drum
        // loop. Inside the program, HID key code 46 raises volumn by 0.2 up to 1.0 and beatVolumn
        // by 0.1, and code 45 lowers both. Codes 48 and 47 switch bar between 0.3 and 0.15. Code
        // 20 removes the melody and drum shreds, while the keyboard shred keeps running. The
        // volume step is rounded to one decimal: 0.4 + 0.2 is 0.6000000000000001 in floating
        // point, but round(6.000000000000001) / 10 gives 0.6, so the exact tests that set level
        // keep matching.
        if (Input.GetKeyDown("1") && readyToPlay == true && normalMode == true)
        {
            // The program keeps volumn, beatVolumn and bar at file scope, so all of its shreds
            // share them. foo loops over five two-note chords. The first three each play twice for
            // one bar and then rest two bars, the fourth plays twice and rests one bar, and the
            // fifth plays once. That makes 16 bars per pass: 4.8 s at bar 0.3 and 2.4 s at 0.15.
            // foo1 plays kick, hihat, snare and hihat for one bar each, rereading beatVolumn on
            // every pass. foo2 handles the keyboard. The main shred then sleeps one second at a
            // time forever, which keeps its sporked child shreds alive.
            GetComponent<ChuckSubInstance>().RunCode(@"
                        0.2 => float volumn;
                        0.1 => float beatVolumn;
            global float level;
            global float tempo;
            0 => level;
            0 => tempo;

            0.3 => float bar;

            fun void foo()
            {

            // sound chain
            Rhodey piano[4];
            piano[0] => dac; 
            piano[1] => dac;




            // chord 2D array
            [[36,24],[34,22],[32,20],[31,19],[35,23]] @=> int chordz[][];

            Hid hi;
            HidMsg msg;


            // which keyboard
            0 => int device;
            // get from command line
            if( me.args() ) me.arg(0) => Std.atoi => device;

            // loop 
            while( true )  
            {
                // build first chord
                for( 0 => int i; i < 2; i++ )  
                {
                    Std.mtof(chordz[0][i]) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;

                for( 0 => int i; i < 2; i++ )  
                {
                    Std.mtof(chordz[0][i]) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;

                2*bar :: second => now;
                // build second chord
                for( 0 => int i; i < 2; i++ )  
                {
                    Math.mtof(chordz[1][i]) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;

                for( 0 => int i; i < 2; i++ )  
                {
                    Math.mtof(chordz[1][i]) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;

                2*bar :: second => now;

                // build third chord
                for( 0 => int i; i < 2; i++ )  
                {
                    Math.mtof(chordz[2][i]) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;

                for( 0 => int i; i < 2; i++ )  
                {
                    Math.mtof(chordz[2][i]) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;

                2*bar :: second => now;

                // build fourth chord
                for( 0 => int i; i < 2; i++ )  
                {
                    Math.mtof(chordz[3][i]) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;

                for( 0 => int i; i < 2; i++ )  
                {
                    Math.mtof(chordz[3][i]) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;

                bar :: second => now;

                // build fifth chord
                for( 0 => int i; i < 2; i++ )  
                {
                    Math.mtof(chordz[4][i]) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;
            }
            }

            fun void foo1()
            {
                // kick.ck

                // sound chain
                SndBuf hihat => dac;
                SndBuf kick => dac;
                SndBuf snare => dac;

                // me.dirUp 

                me.dir() + ""hihat1.wav"" => hihat.read;
                        me.dir() + ""kick1.wav"" => kick.read;
                        me.dir() + ""snare1.wav"" => snare.read;


                        // parameter setup
                        beatVolumn => hihat.gain;
                        beatVolumn => kick.gain;
                        beatVolumn => snare.gain;



                        // loop 
                        while (true)
                        {
                            //Math.random2f(0.1,.3) => hihat.gain;
                            //Math.random2f(.9,1.2) => hihat.rate;
                            0 => kick.pos;
                            0 => hihat.gain;
                            0 => snare.gain;
                            beatVolumn => kick.gain;
                            bar :: second => now;
                            0 => hihat.pos;
                            beatVolumn => hihat.gain;
                            bar :: second => now;
                            0 => snare.pos;
                            beatVolumn => snare.gain;
                            bar :: second => now;
                            0 => hihat.pos;
                            bar :: second => now;

                        }

                    }


            spork ~ foo() @=> Shred @ s;
            spork ~ foo1() @=> Shred @ s1;


            fun void foo2()
            {
            Hid hi;
                HidMsg msg;

                //// which keyboard
                0 => int device;
                // get from command line
                if( me.args() ) me.arg(0) => Std.atoi => device;

                // open keyboard (get device number from command line)
                if( !hi.openKeyboard( device ) ) me.exit();
                //<<< ""keyboard '"" + hi.name() + ""' ready"", "" >>>;

                // infinite event loop
                        while (true)
                        {
                    //    //    // wait on event
                            hi => now;
                            if (volumn == 0.2){
                               0 => level;
                            }
                            else if (volumn == 0.4) {
                               1 => level;
                            }
                            else if (volumn == 0.6) {
                               2 => level;
                            }
                            else if (volumn == 0.8) {
                               3 => level;
                            } else if (volumn == 1.0) {
                               4 => level;
                            } else {}

                            if (bar == 0.3) {
                                0 => tempo;}
                            else if (bar == 0.15)
                            {
                                1 => tempo;}
                            
                    //    //    // get one or more messages
                            while (hi.recv(msg))
                            {
                                // check for action type
                                if (msg.isButtonDown() && msg.which == 46)
                                {
                                    if (volumn < 1.0)
                                    {
                                        Math.round((volumn + 0.2) * 10) / 10 => volumn;
                                        beatVolumn + 0.1 => beatVolumn;
                                    }
                                    
                                }
                                else if (msg.isButtonDown() && msg.which == 45)
                                {
                                    if (volumn > 0.2)
                                    {
                                        Math.round((volumn - 0.2) * 10) / 10 => volumn;
                                        beatVolumn - 0.1 => beatVolumn;
                                    }

                                    
                                }
                                else if (msg.isButtonDown() && msg.which == 20)
                                {
                                    Machine.remove(s.id());
                                    Machine.remove(s1.id());
                                }
                                else if (msg.isButtonDown() && msg.which == 48)
                                {
                                    if (bar > 0.2)
                                    {
                                        0.15 => bar;
                                    }
                                    
                                }
                                else if (msg.isButtonDown() && msg.which == 47)
                                {
                                    if (bar < 0.2)
                                    {
                                        0.3 => bar;
                                    }
                                }



                                else
                                {
                                }
                            }
                        

                    }

            }
            spork ~ foo2();
            
            while( true )
                1::second => now;
            ");
            // Blocks further launches until Q. The keyboard shred of the program just sent maps
            // volumn to level (0.2 gives 0, up to 1.0, which gives 4) and bar to tempo (0.3 gives
            // 0, 0.15 gives 1). It does this before reading the messages of each HID event, so a
            // volume or tempo change shows up in the globals that Update polls only at the next
            // keyboard event.
            readyToPlay = false;
        }

        // Key 2 in normal mode sends the second program. It has no drum shred, only two keyboard
        // parts.
        if (Input.GetKeyDown("2") && readyToPlay == true && normalMode == true)
        {
            // foo plays the top note of each of eight chords on one Wurley voice, with a noteOff
            // after each. Notes alternate rate1 and rate2 (0.6 s and 1.8 s), so a pass lasts 4 ×
            // 2.4 = 9.6 s. foo1 plays the lower two notes of chords 0, 2, 4 and 6 on two Rhodey
            // voices, each four times for rate1, so 16 × 0.6 = 9.6 s as well. The fast setting
            // (rate1 0.3, rate2 0.9) brings both to 4.8 s, so the two loops keep equal lengths.
            // Key codes 48 and 47 switch between the two settings, and tempo follows rate1: 0.6
            // gives 0 and 0.3 gives 1.
            GetComponent<ChuckSubInstance>().RunCode(@"
// piano.ck

0.2 => float volumn;
0.3 => float beatVolumn;
global float level;
global float tempo;
0 => tempo;
0 => level;


Wurley piano1[3];
Rhodey piano[3];
piano[0] => dac;
piano[1] => dac;
piano1[2] => dac;
    
    
   
    
    // chord 2D array
[[57,64,69],[57,64,72],[53,60,65],[53,60,69],[55,62,67],[55,62,71],[52,59,64],[52,59,67]] @=> int chordz[][];
    

0.6 => float rate1;
1.8 => float rate2;
fun void foo()
{
    
    // sound chain
        Hid hi;
    HidMsg msg;
    
    
    // which keyboard
    0 => int device;
    // get from command line
    if( me.args() ) me.arg(0) => Std.atoi => device;
    
    // loop 
    while( true )  
    {
        Std.mtof(chordz[0][2]) => piano1[2].freq;
        volumn => piano1[2].noteOn;
        rate1 :: second => now;
        volumn => piano1[2].noteOff;

        Std.mtof(chordz[1][2]) => piano1[2].freq;
        volumn => piano1[2].noteOn;
        rate2 :: second => now;
                volumn => piano1[2].noteOff;

        Std.mtof(chordz[2][2]) => piano1[2].freq;
        volumn => piano1[2].noteOn;
        rate1 :: second => now;
                volumn => piano1[2].noteOff;

        Std.mtof(chordz[3][2]) => piano1[2].freq;
        volumn => piano1[2].noteOn;
        rate2 :: second => now;
                volumn => piano1[2].noteOff;

        
        Std.mtof(chordz[4][2]) => piano1[2].freq;
        volumn => piano1[2].noteOn;
        rate1 :: second => now;
                volumn => piano1[2].noteOff;

        Std.mtof(chordz[5][2]) => piano1[2].freq;
        volumn => piano1[2].noteOn;
        rate2 :: second => now;
                volumn => piano1[2].noteOff;

        
        Std.mtof(chordz[6][2]) => piano1[2].freq;
        volumn => piano1[2].noteOn;
        rate1 :: second => now;
                volumn => piano1[2].noteOff;

        Std.mtof(chordz[7][2]) => piano1[2].freq;
        volumn => piano1[2].noteOn;
        rate2 :: second => now;
                volumn => piano1[2].noteOff;

        
    }
}


fun void foo1()
{
    
    while (true)
    {
    // first
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[0][i]) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[0][i]) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[0][i]) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[0][i]) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    // second
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[2][i]) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[2][i]) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[2][i]) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[2][i]) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    // third
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[4][i]) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[4][i]) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[4][i]) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[4][i]) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    // fourth
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[6][i]) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[6][i]) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[6][i]) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[6][i]) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
}
}

spork ~ foo() @=> Shred @ s;
spork ~ foo1() @=> Shred @ s1;

fun void foo2()
{
    Hid hi;
    HidMsg msg;
    
    // which keyboard
    0 => int device;
    // get from command line
    if( me.args() ) me.arg(0) => Std.atoi => device;
    
    // open keyboard (get device number from command line)
    if( !hi.openKeyboard( device ) ) me.exit();

    // infinite event loop
            while (true)
            {
                // wait on event
                hi => now;

                            if (volumn == 0.2){
                               0 => level;
                            }
                            else if (volumn == 0.4) {
                               1 => level;
                            }
                            else if (volumn == 0.6) {
                               2 => level;
                            }
                            else if (volumn == 0.8) {
                               3 => level;
                            } else if (volumn == 1.0) {
                               4 => level;
                            } else {}

                if (rate1 == 0.6){
                               0 => tempo;
                            }
                            else if (rate1 == 0.3) {
                               1 => tempo;
                            }

                // get one or more messages
                while (hi.recv(msg))
                {
                    // check for action type
                    if (msg.isButtonDown() && msg.which == 46)
                    {
                        if (volumn < 1.0)
                        {
                            Math.round((volumn + 0.2) * 10) / 10 => volumn;
                            beatVolumn + 0.1 => beatVolumn;
                        }


                    }
                    else if (msg.isButtonDown() && msg.which == 45)
                    {
                        if (volumn > 0.2)
                        {
                            Math.round((volumn - 0.2) * 10) / 10 => volumn;
                            beatVolumn - 0.1 => beatVolumn;
                        }
                    }
                    else if (msg.isButtonDown() && msg.which == 48)
                    {
                        if (rate1 > 0.4)
                        {
                            0.3 => rate1;
                            0.9 => rate2;
                            
                        }
                    }
                    else if (msg.isButtonDown() && msg.which == 47)
                    {
                        if (rate1 < 0.4)
                        {
                            0.6 => rate1;
                            1.8 => rate2;
                        }
                    }
                    else if (msg.isButtonDown() && msg.which == 20)
                    {
                        Machine.remove( s.id() );
                        Machine.remove( s1.id() );
                    }

                    else
                    {
                    }
                }
            }

        }

        spork ~foo2();
        while (true)
            1::second => now;

        ");
            // Q does not stop this program; it only allows another launch. This class sends
            // nothing that removes the shreds already running in the ChucK instance.
            readyToPlay = false;
        }

        // Key 3 in normal mode sends the third program: three Mandolin voices over a drum loop.
        // One key switch changes the pacing of both together.
        if (Input.GetKeyDown("3") && readyToPlay == true && normalMode == true)
        {
            // foo plays twelve three-note chords one octave above the table (+12). They come in
            // groups of three lasting rate1, rate1 and rate2, so a pass is 4 × (0.6 + 0.6 + 0.4) =
            // 6.4 s. foo1 runs four drum groups of four steps, each step one bar, so 16 × 0.2 =
            // 3.2 s; its gains come from volumn. Key code 48 sets rate1 to 0.3, rate2 to 0.2 and
            // bar to 0.1, giving 3.2 s and 1.6 s. In both settings, one melody pass spans exactly
            // two drum passes. Code 47 restores 0.6, 0.4 and 0.2.
            GetComponent<ChuckSubInstance>().RunCode(@"
                        0.2 => float volumn;
                        0.1 => float beatVolumn;
            global float level;
            global float tempo;
            0 => level;
            0 => tempo;

            0.6 => float rate1;
            0.4 => float rate2;
0.2 => float bar;

            fun void foo()
            {

            // sound chain
           Mandolin piano[3];
piano[0] => dac; 
piano[1] => dac;
piano[2] => dac;



            // chord 2D array
[[45,50,54],[45,50,55],[45,50,54],[45,49,54],[45,49,55],[45,49,54],[42,47,52],[42,47,50],[42,47,52],[43,47,50],[43,47,50],[43,47,52]] @=> int chordz[][];

            Hid hi;
            HidMsg msg;


            // which keyboard
            0 => int device;
            // get from command line
            if( me.args() ) me.arg(0) => Std.atoi => device;

            // loop 
while( true )  
{
    // build first chord
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[0][i]+12) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[1][i]+12) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[2][i]+12) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate2 :: second => now;
    
    // build second chord
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[3][i]+12) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[4][i]+12) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[5][i]+12) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate2 :: second => now;
    
    // build third chord
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[6][i]+12) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[7][i]+12) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[8][i]+12) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate2 :: second => now;
    
    // build fourth chord
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[9][i]+12) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[10][i]+12) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[11][i]+12) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate2 :: second => now;    
    




}

            }

            fun void foo1()
            {
                // kick.ck

// sound chain
SndBuf hihat => dac;
SndBuf kick => dac;
SndBuf snare => dac;

// me.dirUp 
me.dir() + ""rockhihat.wav"" => hihat.read;
            me.dir() + ""rockkick.wav"" => kick.read;
            me.dir() + ""rocksnare.wav"" => snare.read;


            // parameter setup
            volumn => hihat.gain;
            volumn => kick.gain;
            volumn => snare.gain;

            


            // loop 
            while (true)
            {
                //Math.random2f(0.1,.3) => hihat.gain;
                //Math.random2f(.9,1.2) => hihat.rate;
                0 => kick.pos;
                0 => hihat.gain;
                0 => snare.gain;
                bar::second => now;
                0 => hihat.pos;
                volumn => hihat.gain;
                bar::second => now;
                0 => snare.pos;
                volumn => snare.gain;
                bar::second => now;
                0 => hihat.pos;
                bar::second => now;

                0 => kick.pos;
                0 => hihat.gain;
                0 => snare.gain;
                bar::second => now;
                0 => hihat.pos;
                volumn => hihat.gain;
                bar::second => now;
                0 => snare.pos;
                volumn => snare.gain;
                bar::second => now;
                0 => hihat.pos;
                bar::second => now;

                0 => kick.pos;
                0 => hihat.gain;
                0 => snare.gain;
                bar::second => now;
                0 => hihat.pos;
                volumn => hihat.gain;
                bar::second => now;
                0 => snare.pos;
                volumn => snare.gain;
                bar::second => now;
                0 => hihat.pos;
                bar::second => now;

                0 => kick.pos;
                0 => hihat.gain;
                0 => snare.gain;
                bar::second => now;
                0 => kick.pos;
                volumn => kick.gain;
                bar::second => now;
                0 => snare.pos;
                volumn => snare.gain;
                bar::second => now;
                0 => hihat.pos;
                volumn => hihat.gain;
                bar::second => now;
                                }
}


            spork ~ foo() @=> Shred @ s;
            spork ~ foo1() @=> Shred @ s1;


            fun void foo2()
            {
            Hid hi;
                HidMsg msg;

                //// which keyboard
                0 => int device;
                // get from command line
                if( me.args() ) me.arg(0) => Std.atoi => device;

                // open keyboard (get device number from command line)
                if( !hi.openKeyboard( device ) ) me.exit();
                //<<< ""keyboard '"" + hi.name() + ""' ready"", "" >>>;

                // infinite event loop
                        while (true)
                        {
                    //    //    // wait on event
                            hi => now;
                            if (volumn == 0.2){
                               0 => level;
                            }
                            else if (volumn == 0.4) {
                               1 => level;
                            }
                            else if (volumn == 0.6) {
                               2 => level;
                            }
                            else if (volumn == 0.8) {
                               3 => level;
                            } else if (volumn == 1.0) {
                               4 => level;
                            } else {}


                            if (rate1 == 0.6){
                               0 => tempo;
                            }
                            else if (rate1 == 0.3) {
                               1 => tempo;
                            }
                    //    //    // get one or more messages
                            while (hi.recv(msg))
                            {
                                // check for action type
                                if (msg.isButtonDown() && msg.which == 46)
                                {
                                    if (volumn < 1.0)
                                    {
                                        Math.round((volumn + 0.2) * 10) / 10 => volumn;
                                        beatVolumn + 0.1 => beatVolumn;
                                    }
                                }
                                else if (msg.isButtonDown() && msg.which == 45)
                                {
                                    if (volumn > 0.2)
                                    {
                                        Math.round((volumn - 0.2) * 10) / 10 => volumn;
                                        beatVolumn - 0.1 => beatVolumn;
                                    }
                                }
                                else if (msg.isButtonDown() && msg.which == 48)
                                {
                                    if (rate1 > 0.4)
                                    {
                                        0.3 => rate1;
                                        0.2 => rate2;
                                        0.1 => bar;
                         
                                    }
                                }
                                else if (msg.isButtonDown() && msg.which == 47)
                                {
                                    if (rate1 < 0.4)
                                    {
                                        0.6 => rate1;
                                        0.4 => rate2;
                                        0.2 => bar;
                                    }
                                }
                                else if (msg.isButtonDown() && msg.which == 20)
                                {
                                    Machine.remove(s.id());
                                    Machine.remove(s1.id());
                                }

                                else
                                {
                                }
                            }
                        

                    }

            }
            spork ~ foo2();
            
            while( true )
                1::second => now;
            ");
            // In this program's drum loop, the kick gain is reassigned from volumn only in the
            // second step of the fourth group. A volume change therefore reaches the kick once per
            // pass at most, while hihat and snare pick it up within a group.
            readyToPlay = false;
        }

        // Key 1 with normalMode false sends a variant of the first program. Its drums, bar values
        // and key handling match the normal version, but its chord steps are transposed by a
        // growing number of semitones.
        if (Input.GetKeyDown("1") && readyToPlay == true && normalMode == false)
        {
            // The nine chord steps of foo add +1 through +9 in order. The first two steps play
            // [36, 24] as 37 and 25, then 38 and 26. The last step plays [35, 23] + 9 as 44 and
            // 32. The offsets are literals inside the loop, so each pass restarts at +1 rather
            // than climbing further. The 16-bar length of a pass, the drum loop and the level and
            // tempo mapping are the same as in the normal-mode program.
            GetComponent<ChuckSubInstance>().RunCode( @"
                        0.2 => float volumn;
                        0.1 => float beatVolumn;
            global float level;
            global float tempo;
            0 => level;
            0 => tempo;

            0.3 => float bar;

            fun void foo()
            {

            // sound chain
            Rhodey piano[4];
            piano[0] => dac; 
            piano[1] => dac;




            // chord 2D array
            [[36,24],[34,22],[32,20],[31,19],[35,23]] @=> int chordz[][];

            Hid hi;
            HidMsg msg;


            // which keyboard
            0 => int device;
            // get from command line
            if( me.args() ) me.arg(0) => Std.atoi => device;

            // loop 
            while( true )  
            {
                // build first chord
                for( 0 => int i; i < 2; i++ )  
                {
                    Std.mtof(chordz[0][i]+1) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;

                for( 0 => int i; i < 2; i++ )  
                {
                    Std.mtof(chordz[0][i]+2) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;

                2*bar :: second => now;
                // build second chord
                for( 0 => int i; i < 2; i++ )  
                {
                    Math.mtof(chordz[1][i]+3) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;

                for( 0 => int i; i < 2; i++ )  
                {
                    Math.mtof(chordz[1][i]+4) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;

                2*bar :: second => now;

                // build third chord
                for( 0 => int i; i < 2; i++ )  
                {
                    Math.mtof(chordz[2][i]+5) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;

                for( 0 => int i; i < 2; i++ )  
                {
                    Math.mtof(chordz[2][i]+6) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;

                2*bar :: second => now;

                // build fourth chord
                for( 0 => int i; i < 2; i++ )  
                {
                    Math.mtof(chordz[3][i]+7) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;

                for( 0 => int i; i < 2; i++ )  
                {
                    Math.mtof(chordz[3][i]+8) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;

                bar :: second => now;

                // build fifth chord
                for( 0 => int i; i < 2; i++ )  
                {
                    Math.mtof(chordz[4][i]+9) => piano[i].freq;
                    volumn => piano[i].noteOn;
                }
                bar :: second => now;
            }
            }

            fun void foo1()
            {
                // kick.ck

                // sound chain
                SndBuf hihat => dac;
                SndBuf kick => dac;
                SndBuf snare => dac;

                // me.dirUp 

                me.dir() + ""hihat1.wav"" => hihat.read;
                        me.dir() + ""kick1.wav"" => kick.read;
                        me.dir() + ""snare1.wav"" => snare.read;


                        // parameter setup
                        beatVolumn => hihat.gain;
                        beatVolumn => kick.gain;
                        beatVolumn => snare.gain;



                        // loop 
                        while (true)
                        {
                            //Math.random2f(0.1,.3) => hihat.gain;
                            //Math.random2f(.9,1.2) => hihat.rate;
                            0 => kick.pos;
                            0 => hihat.gain;
                            0 => snare.gain;
                            beatVolumn => kick.gain;
                            bar :: second => now;
                            0 => hihat.pos;
                            beatVolumn => hihat.gain;
                            bar :: second => now;
                            0 => snare.pos;
                            beatVolumn => snare.gain;
                            bar :: second => now;
                            0 => hihat.pos;
                            bar :: second => now;

                        }

                    }


            spork ~ foo() @=> Shred @ s;
            spork ~ foo1() @=> Shred @ s1;


            fun void foo2()
            {
            Hid hi;
                HidMsg msg;

                //// which keyboard
                0 => int device;
                // get from command line
                if( me.args() ) me.arg(0) => Std.atoi => device;

                // open keyboard (get device number from command line)
                if( !hi.openKeyboard( device ) ) me.exit();
                //<<< ""keyboard '"" + hi.name() + ""' ready"", "" >>>;

                // infinite event loop
                        while (true)
                        {
                    //    //    // wait on event
                            hi => now;
                            if (volumn == 0.2){
                               0 => level;
                            }
                            else if (volumn == 0.4) {
                               1 => level;
                            }
                            else if (volumn == 0.6) {
                               2 => level;
                            }
                            else if (volumn == 0.8) {
                               3 => level;
                            } else if (volumn == 1.0) {
                               4 => level;
                            } else {}

                            if (bar == 0.3) {
                                0 => tempo;}
                            else if (bar == 0.15)
                            {
                                1 => tempo;}
                            
                    //    //    // get one or more messages
                            while (hi.recv(msg))
                            {
                                // check for action type
                                if (msg.isButtonDown() && msg.which == 46)
                                {
                                    if (volumn < 1.0)
                                    {
                                        Math.round((volumn + 0.2) * 10) / 10 => volumn;
                                        beatVolumn + 0.1 => beatVolumn;
                                    }
                                    
                                }
                                else if (msg.isButtonDown() && msg.which == 45)
                                {
                                    if (volumn > 0.2)
                                    {
                                        Math.round((volumn - 0.2) * 10) / 10 => volumn;
                                        beatVolumn - 0.1 => beatVolumn;
                                    }

                                    
                                }
                                else if (msg.isButtonDown() && msg.which == 20)
                                {
                                    Machine.remove(s.id());
                                    Machine.remove(s1.id());
                                }
                                else if (msg.isButtonDown() && msg.which == 48)
                                {
                                    if (bar > 0.2)
                                    {
                                        0.15 => bar;
                                    }
                                    
                                }
                                else if (msg.isButtonDown() && msg.which == 47)
                                {
                                    if (bar < 0.2)
                                    {
                                        0.3 => bar;
                                    }
                                }



                                else
                                {
                                }
                            }
                        

                    }

            }
            spork ~ foo2();
            
            while( true )
                1::second => now;
            ");
            // As in normal mode, the flag stays false until Q. Flipping normalMode afterwards does
            // not swap the running program for the other variant.
            readyToPlay = false;
        }

        // Key 2 with normalMode false sends the shifted variant of the second program.
        if (Input.GetKeyDown("2") && readyToPlay == true && normalMode == false)
        {
            // The melody in foo adds +1 to +8 to its eight notes, and the sixteen steps of foo1
            // add +1 to +16. The last step plays chordz[6] as 52 + 16 = 68 and 59 + 16 = 75. The
            // shift grows within each pass and drops back to +1 at the top of the loop, so each
            // pass of foo1 rises by more than an octave. Rates, loop lengths and key handling
            // match the normal-mode program.
            GetComponent<ChuckSubInstance>().RunCode(@"
// piano.ck

0.2 => float volumn;
0.3 => float beatVolumn;
global float level;
global float tempo;
0 => tempo;
0 => level;


Wurley piano1[3];
Rhodey piano[3];
piano[0] => dac;
piano[1] => dac;
piano1[2] => dac;
    
    
   
    
    // chord 2D array
[[57,64,69],[57,64,72],[53,60,65],[53,60,69],[55,62,67],[55,62,71],[52,59,64],[52,59,67]] @=> int chordz[][];
    

0.6 => float rate1;
1.8 => float rate2;
fun void foo()
{
    
    // sound chain
        Hid hi;
    HidMsg msg;
    
    
    // which keyboard
    0 => int device;
    // get from command line
    if( me.args() ) me.arg(0) => Std.atoi => device;
    
    // loop 
    while( true )  
    {
        Std.mtof(chordz[0][2]+1) => piano1[2].freq;
        volumn => piano1[2].noteOn;
        rate1 :: second => now;
        volumn => piano1[2].noteOff;

        Std.mtof(chordz[1][2]+2) => piano1[2].freq;
        volumn => piano1[2].noteOn;
        rate2 :: second => now;
                volumn => piano1[2].noteOff;

        Std.mtof(chordz[2][2]+3) => piano1[2].freq;
        volumn => piano1[2].noteOn;
        rate1 :: second => now;
                volumn => piano1[2].noteOff;

        Std.mtof(chordz[3][2]+4) => piano1[2].freq;
        volumn => piano1[2].noteOn;
        rate2 :: second => now;
                volumn => piano1[2].noteOff;

        
        Std.mtof(chordz[4][2]+5) => piano1[2].freq;
        volumn => piano1[2].noteOn;
        rate1 :: second => now;
                volumn => piano1[2].noteOff;

        Std.mtof(chordz[5][2]+6) => piano1[2].freq;
        volumn => piano1[2].noteOn;
        rate2 :: second => now;
                volumn => piano1[2].noteOff;

        
        Std.mtof(chordz[6][2]+7) => piano1[2].freq;
        volumn => piano1[2].noteOn;
        rate1 :: second => now;
                volumn => piano1[2].noteOff;

        Std.mtof(chordz[7][2]+8) => piano1[2].freq;
        volumn => piano1[2].noteOn;
        rate2 :: second => now;
                volumn => piano1[2].noteOff;

        
    }
}


fun void foo1()
{
    
    while (true)
    {
    // first
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[0][i]+1) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[0][i]+2) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[0][i]+3) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[0][i]+4) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    // second
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[2][i]+5) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[2][i]+6) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[2][i]+7) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[2][i]+8) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    // third
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[4][i]+9) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[4][i]+10) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[4][i]+11) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[4][i]+12) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    // fourth
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[6][i]+13) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[6][i]+14) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[6][i]+15) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    for( 0 => int i; i < 2; i++ )  
    {
        Std.mtof(chordz[6][i]+16) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
}
}

spork ~ foo() @=> Shred @ s;
spork ~ foo1() @=> Shred @ s1;

fun void foo2()
{
    Hid hi;
    HidMsg msg;
    
    // which keyboard
    0 => int device;
    // get from command line
    if( me.args() ) me.arg(0) => Std.atoi => device;
    
    // open keyboard (get device number from command line)
    if( !hi.openKeyboard( device ) ) me.exit();

    // infinite event loop
            while (true)
            {
                // wait on event
                hi => now;

                            if (volumn == 0.2){
                               0 => level;
                            }
                            else if (volumn == 0.4) {
                               1 => level;
                            }
                            else if (volumn == 0.6) {
                               2 => level;
                            }
                            else if (volumn == 0.8) {
                               3 => level;
                            } else if (volumn == 1.0) {
                               4 => level;
                            } else {}

                if (rate1 == 0.6){
                               0 => tempo;
                            }
                            else if (rate1 == 0.3) {
                               1 => tempo;
                            }

                // get one or more messages
                while (hi.recv(msg))
                {
                    // check for action type
                    if (msg.isButtonDown() && msg.which == 46)
                    {
                        if (volumn < 1.0)
                        {
                            Math.round((volumn + 0.2) * 10) / 10 => volumn;
                            beatVolumn + 0.1 => beatVolumn;
                        }


                    }
                    else if (msg.isButtonDown() && msg.which == 45)
                    {
                        if (volumn > 0.2)
                        {
                            Math.round((volumn - 0.2) * 10) / 10 => volumn;
                            beatVolumn - 0.1 => beatVolumn;
                        }
                    }
                    else if (msg.isButtonDown() && msg.which == 48)
                    {
                        if (rate1 > 0.4)
                        {
                            0.3 => rate1;
                            0.9 => rate2;
                            
                        }
                    }
                    else if (msg.isButtonDown() && msg.which == 47)
                    {
                        if (rate1 < 0.4)
                        {
                            0.6 => rate1;
                            1.8 => rate2;
                        }
                    }
                    else if (msg.isButtonDown() && msg.which == 20)
                    {
                        Machine.remove( s.id() );
                        Machine.remove( s1.id() );
                    }

                    else
                    {
                    }
                }
            }

        }

        spork ~foo2();
        while (true)
            1::second => now;

        ");
            // Launches stay blocked until Q, as for the other programs.
            readyToPlay = false;
        }

        // Key 3 with normalMode false sends the shifted variant of the third program.
        if (Input.GetKeyDown("3") && readyToPlay == true && normalMode == false)
        {
            // Each chord step adds a rising offset from +13 to +24 instead of the normal program's
            // fixed +12. The first step plays [45, 50, 54] as 58, 63 and 67. The twelfth plays
            // [43, 47, 52] as 67, 71 and 76, two octaves above the table. The drum loop, the rate
            // and bar values and the key handling are unchanged from the normal-mode program.
            GetComponent<ChuckSubInstance>().RunCode(@"
                        0.2 => float volumn;
                        0.1 => float beatVolumn;
            global float level;
            global float tempo;
            0 => level;
            0 => tempo;

            0.6 => float rate1;
            0.4 => float rate2;
0.2 => float bar;

            fun void foo()
            {

            // sound chain
           Mandolin piano[3];
piano[0] => dac; 
piano[1] => dac;
piano[2] => dac;



            // chord 2D array
[[45,50,54],[45,50,55],[45,50,54],[45,49,54],[45,49,55],[45,49,54],[42,47,52],[42,47,50],[42,47,52],[43,47,50],[43,47,50],[43,47,52]] @=> int chordz[][];

            Hid hi;
            HidMsg msg;


            // which keyboard
            0 => int device;
            // get from command line
            if( me.args() ) me.arg(0) => Std.atoi => device;

            // loop 
while( true )  
{
    // build first chord
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[0][i]+13) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[1][i]+14) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[2][i]+15) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate2 :: second => now;
    
    // build second chord
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[3][i]+16) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[4][i]+17) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[5][i]+18) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate2 :: second => now;
    
    // build third chord
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[6][i]+19) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[7][i]+20) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[8][i]+21) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate2 :: second => now;
    
    // build fourth chord
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[9][i]+22) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[10][i]+23) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate1 :: second => now;
    
    for( 0 => int i; i < 3; i++ )  
    {
        Std.mtof(chordz[11][i]+24) => piano[i].freq;
        volumn => piano[i].noteOn;
    }
    rate2 :: second => now;    
    




}

            }

            fun void foo1()
            {
                // kick.ck

// sound chain
SndBuf hihat => dac;
SndBuf kick => dac;
SndBuf snare => dac;

// me.dirUp 
me.dir() + ""rockhihat.wav"" => hihat.read;
            me.dir() + ""rockkick.wav"" => kick.read;
            me.dir() + ""rocksnare.wav"" => snare.read;


            // parameter setup
            volumn => hihat.gain;
            volumn => kick.gain;
            volumn => snare.gain;

            


            // loop 
            while (true)
            {
                //Math.random2f(0.1,.3) => hihat.gain;
                //Math.random2f(.9,1.2) => hihat.rate;
                0 => kick.pos;
                0 => hihat.gain;
                0 => snare.gain;
                bar::second => now;
                0 => hihat.pos;
                volumn => hihat.gain;
                bar::second => now;
                0 => snare.pos;
                volumn => snare.gain;
                bar::second => now;
                0 => hihat.pos;
                bar::second => now;

                0 => kick.pos;
                0 => hihat.gain;
                0 => snare.gain;
                bar::second => now;
                0 => hihat.pos;
                volumn => hihat.gain;
                bar::second => now;
                0 => snare.pos;
                volumn => snare.gain;
                bar::second => now;
                0 => hihat.pos;
                bar::second => now;

                0 => kick.pos;
                0 => hihat.gain;
                0 => snare.gain;
                bar::second => now;
                0 => hihat.pos;
                volumn => hihat.gain;
                bar::second => now;
                0 => snare.pos;
                volumn => snare.gain;
                bar::second => now;
                0 => hihat.pos;
                bar::second => now;

                0 => kick.pos;
                0 => hihat.gain;
                0 => snare.gain;
                bar::second => now;
                0 => kick.pos;
                volumn => kick.gain;
                bar::second => now;
                0 => snare.pos;
                volumn => snare.gain;
                bar::second => now;
                0 => hihat.pos;
                volumn => hihat.gain;
                bar::second => now;
                                }
}


            spork ~ foo() @=> Shred @ s;
            spork ~ foo1() @=> Shred @ s1;


            fun void foo2()
            {
            Hid hi;
                HidMsg msg;

                //// which keyboard
                0 => int device;
                // get from command line
                if( me.args() ) me.arg(0) => Std.atoi => device;

                // open keyboard (get device number from command line)
                if( !hi.openKeyboard( device ) ) me.exit();
                //<<< ""keyboard '"" + hi.name() + ""' ready"", "" >>>;

                // infinite event loop
                        while (true)
                        {
                    //    //    // wait on event
                            hi => now;
                            if (volumn == 0.2){
                               0 => level;
                            }
                            else if (volumn == 0.4) {
                               1 => level;
                            }
                            else if (volumn == 0.6) {
                               2 => level;
                            }
                            else if (volumn == 0.8) {
                               3 => level;
                            } else if (volumn == 1.0) {
                               4 => level;
                            } else {}


                            if (rate1 == 0.6){
                               0 => tempo;
                            }
                            else if (rate1 == 0.3) {
                               1 => tempo;
                            }
                    //    //    // get one or more messages
                            while (hi.recv(msg))
                            {
                                // check for action type
                                if (msg.isButtonDown() && msg.which == 46)
                                {
                                    if (volumn < 1.0)
                                    {
                                        Math.round((volumn + 0.2) * 10) / 10 => volumn;
                                        beatVolumn + 0.1 => beatVolumn;
                                    }
                                }
                                else if (msg.isButtonDown() && msg.which == 45)
                                {
                                    if (volumn > 0.2)
                                    {
                                        Math.round((volumn - 0.2) * 10) / 10 => volumn;
                                        beatVolumn - 0.1 => beatVolumn;
                                    }
                                }
                                else if (msg.isButtonDown() && msg.which == 48)
                                {
                                    if (rate1 > 0.4)
                                    {
                                        0.3 => rate1;
                                        0.2 => rate2;
                                        0.1 => bar;
                         
                                    }
                                }
                                else if (msg.isButtonDown() && msg.which == 47)
                                {
                                    if (rate1 < 0.4)
                                    {
                                        0.6 => rate1;
                                        0.4 => rate2;
                                        0.2 => bar;
                                    }
                                }
                                else if (msg.isButtonDown() && msg.which == 20)
                                {
                                    Machine.remove(s.id());
                                    Machine.remove(s1.id());
                                }

                                else
                                {
                                }
                            }
                        

                    }

            }
            spork ~ foo2();
            
            while( true )
                1::second => now;
            ");
            // Last of the six launch blocks; like the others, it leaves readyToPlay false.
            readyToPlay = false;
        }

        // Checked after all launch keys. A launch key pressed on the same frame as Q works only if
        // readyToPlay was already true. Either way, the frame ends with readyToPlay true.
        if (Input.GetKeyDown("q"))
        {
            // Only re-enables launching; the mode and the light are left as they are.
            readyToPlay = true;
        }
    }
    /// <summary>
    /// Reply handler for the level request; it stores whatever value ChucK sends. It is an instance
    /// method writing a static field, so with several MusicController objects, the latest reply
    /// from any of them wins.
    /// </summary>
    private void GetLevelCallbackFunction(double level)
    {
        getLevel = level;
    }

    /// <summary>
    /// Reply handler for the tempo request. Like the level handler, it writes a static field shared
    /// by all instances.
    /// </summary>
    private void GetTempoCallbackFunction(double tempo)
    {
        getTempo = tempo;
    }

    /// <summary>
    /// Moves the light one step around the colour wheel per call. i selects one of six bands of 256
    /// calls. In each band, one channel changes by one per call while the other two are pinned to 0
    /// or 255. 1536 calls make a full turn, about 25.6 s at 60 frames per second. Update calls this
    /// only while normalMode is false.
    /// </summary>
    private void ChangeColor()
    {
        // Band 0 (i 0 to 255): blue held full while green ramps up, moving from blue toward cyan.
        // On the very first call, g goes from 0 to 1.
        if (0 <= i && i <= 255)
        {
            r = 0;
            g += 1;
            b = 255;
        }
        else if (i >= 256 && i <= 511)
        {
            // Band 1 (i 256 to 511): green pinned at 255 while blue ramps down, from cyan toward
            // green. Pinning g here also snaps it to 255, whatever value band 0 left.
            r = 0;
            g = 255;
            b -= 1;
        }
        else if (512 <= i && i <= 767)
        {
            // Band 2 (i 512 to 767): red ramps up from the 0 that band 1 pinned, from green toward
            // yellow.
            r += 1;
            g = 255;
            b = 0;
        }
        else if (768 <= i && i <= 1023)
        {
            // Band 3 (i 768 to 1023): red pinned at 255 while green ramps down from 255, from
            // yellow toward red.
            r = 255;
            g -= 1;
            b = 0;
        }
        else if (1024 <= i && i <= 1279)
        {
            // Band 4 (i 1024 to 1279): blue ramps up from the 0 that band 3 pinned, from red
            // toward magenta.
            r = 255;
            g = 0;
            b += 1;
        }
        else if (1280 <= i && i <= 1535)
        {
            // Band 5 (i 1280 to 1535): red ramps down from 255 while blue stays full, from magenta
            // back toward blue. The call after i reaches 1535 lands in band 0 again.
            r -= 1;
            g = 0;
            b = 255;
        }
        // Advanced after the colour step, so the band for this call was chosen from the value
        // before the increment.
        i++;
        // 1536 is the first value past band 5. Wrapping here keeps i in 0..1535, so exactly one of
        // the six branches runs on every call.
        if (i == 1536)
        {
            i = 0;
        }

        // The channels are kept on a 0 to 255 scale and divided here to the 0 to 1 range that
        // Color expects. For example, g = 128 gives 128 / 255 ≈ 0.502.
        // lt must be assigned in the Inspector before the cycling mode is entered, since this runs
        // every frame in that mode.
        lt.color = new Color(r / 255.0f, g / 255.0f, b / 255.0f);
    }

}
