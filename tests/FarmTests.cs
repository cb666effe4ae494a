/*
 * Drives the farm scene frame by frame through Host and checks what the keys do: 1 nods, 2 shakes,
 * 3 jumps, q stops the move and turns each Animator back on, and 0 toggles the crazy mode. Each
 * test starts the farm, presses keys in single frames or over Host.Run, then asserts on animal
 * transforms, the light, the music globals read back from the VM, and the physics step. Spans
 * measures how far a reading moves while the level is held, and Signed lets angles near zero be
 * compared across the 0/360 wrap.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class FarmTests : GameTest
{
    /// <summary>
    /// Maps a 0..360 reading to -180..180, so 358 becomes -2 and a shake across zero spans a few
    /// degrees rather than nearly 360.
    /// </summary>
    private static float Signed(float angle) => angle > 180 ? angle - 360 : angle;

    /// <summary>The span each animal's reading covers over that much game time, the level held.</summary>
    private static float[] Spans(double level, Func<Scenes.Animal, float> read, float seconds = 3)
    {
        // Min starts at float.MaxValue and max at float.MinValue so the first frame sets both; an
        // animal that never moves ends with a span of 0.
        float[] min = Scenes.animals.Select(a => float.MaxValue).ToArray(), max = Scenes.animals.Select(a => float.MinValue).ToArray();
        for (float end = Time.time + seconds; Time.time < end;)
        {
            // Set before every frame, like the tempo in ANonzeroTempoHalvesTheStep, so the held
            // level is the one each frame sees.
            MusicController.getLevel = level;
            Host.Frame();
            for (int i = 0; i < min.Length; i++)
            {
                min[i] = Math.Min(min[i], read(Scenes.animals[i]));
                max[i] = Math.Max(max[i], read(Scenes.animals[i]));
            }
        }
        // Each span is max minus min, so readings from -3 to 5 give 8.
        return min.Zip(max, (low, high) => high - low).ToArray();
    }

    [Fact]
    public void NumberKeysAddOneTrackPerArmingAndReadItsGlobalsBack()
    {
        StartFarm();
        // -1 is a value the wait below never accepts, so it passes only after the VM has reported
        // both globals as 0.
        MusicController.getLevel = -1;
        MusicController.getTempo = -1;
        Host.Frame("1");
        FramesUntil(() => MusicController.getLevel == 0 && MusicController.getTempo == 0);
        Assert.Equal(1, ProgramsInVm());

        // Keys pressed before q add no track; after q, 2 adds the second, and the sleep leaves
        // time for any extra program to appear before the count is checked.
        Host.Frame("2");
        Host.Frame("3");
        Host.Frame("q");
        Host.Frame("2");
        FramesUntil(() => ProgramsInVm() == 2);
        Thread.Sleep(200);
        Assert.Equal(2, ProgramsInVm());
    }

    [Fact]
    public void KeyZeroSwitchesToTheCrazyTracksAndBackToAWhiteLight()
    {
        StartFarm();
        // The first 0 turns normalMode off; the second, below, turns it back on and sets the light
        // to white.
        Host.Frame("0");
        Assert.False(MusicController.normalMode);
        Host.Frame("1");
        FramesUntil(() => ProgramsInVm() == 1);

        Host.Frame("0");
        Assert.True(MusicController.normalMode);
        Assert.Equal(new Color(1, 1, 1), Scenes.light.color);
    }

    [Fact]
    public void LightCyclesOnlyInTheCrazyMode()
    {
        StartFarm();
        Color plain = Scenes.light.color;
        // Half a second in plain mode leaves the light colour as it was.
        Host.Run(0.5f);
        Assert.Equal(plain, Scenes.light.color);

        Host.Frame("0");
        // In crazy mode the colour changes on each of five frames in a row.
        for (int frame = 0; frame < 5; frame++)
        {
            Color before = Scenes.light.color;
            Host.Frame();
            Assert.NotEqual(before, Scenes.light.color);
        }
    }

    [Fact]
    public void AnimalsNodShakeAndJumpWithTheirAnimatorOffUntilQ()
    {
        StartFarm();
        // The Animator may leave a head pitched just below zero; the nod swings up from there.
        Scenes.animals.ForEach(a => a.head.transform.localEulerAngles = new Vector3(-2, 0, 0));
        // Pressing 1 turns every Animator off, and the nod lifts each head's pitch above zero when
        // read signed.
        Host.Run(0.5f, "1");
        Assert.All(Scenes.animals, a => Assert.False(a.body.GetComponent<Animator>().enabled));
        Assert.All(Scenes.animals, a => Assert.True(Signed(a.head.transform.localEulerAngles.x) > 0));

        // q ends the nod before 2 starts the shake, during which each ear sits at 260 degrees.
        Host.Run(0.1f, "q");
        Host.Run(0.7f, "2");
        Assert.All(Scenes.animals, a => Assert.NotEqual(0, a.head.transform.localEulerAngles.y));
        Assert.All(Scenes.animals, a => Assert.Equal(260, a.leftEar.transform.localEulerAngles.x));
        Assert.All(Scenes.animals, a => Assert.Equal(260, a.rightEar.transform.localEulerAngles.x));

        // The shake's physics step is longer than a frame: q pressed in a frame between two steps still counts.
        float shaken = Scenes.animals[0].head.transform.localEulerAngles.y;
        // Waits for the frame in which a physics step moves the head, so q lands just after a
        // step.
        while (Scenes.animals[0].head.transform.localEulerAngles.y == shaken) { Host.Frame(); }
        Host.Frame("q");
        Host.Run(0.2f);
        Assert.All(Scenes.animals, a => Assert.True(a.body.GetComponent<Animator>().enabled));

        Host.Run(0.3f, "3");
        // During the jump each body is above the ground with its Animator off.
        Assert.All(Scenes.animals, a => Assert.True(a.body.transform.position.y > 0));
        Assert.All(Scenes.animals, a => Assert.False(a.body.GetComponent<Animator>().enabled));

        Host.Run(0.1f, "q");
        // After q mid-jump each body is back at height 0 and upright.
        Assert.All(Scenes.animals, a => Assert.Equal(0, a.body.transform.position.y));
        Assert.All(Scenes.animals, a => Assert.Equal(0, a.body.transform.localEulerAngles.x));
        Assert.All(Scenes.animals, a => Assert.True(a.body.GetComponent<Animator>().enabled));

        // q came in mid-jump; the next jump starts from the ground again and stays above it.
        Host.Frame("3");
        for (float end = Time.time + 1; Time.time < end; Host.Frame())
        {
            // The bound allows positions a hair below zero, but no real dip under the ground.
            Assert.All(Scenes.animals, a => Assert.True(a.body.transform.position.y > -0.01f));
        }
    }

    [Fact]
    public void InTheCrazyModeAnimalsRockShakeWiderAndTipBeforeJumping()
    {
        StartFarm();
        Host.Run(1, "2");
        // The plain-mode shake span at level 0 is the baseline for the crazy-mode check below.
        float[] plainShake = Spans(0, a => Signed(a.head.transform.localEulerAngles.y));
        Host.Run(0.2f, "q");

        Host.Frame("0");
        Host.Frame("1");
        // With 1 in crazy mode each body rocks at least 8 degrees while the head pitch stays at 0.
        Assert.All(Spans(0, a => Signed(a.body.transform.localEulerAngles.x)), span => Assert.True(span >= 8));
        Assert.All(Scenes.animals, a => Assert.Equal(0, a.head.transform.localEulerAngles.x));
        Host.Run(0.1f, "3");
        // In crazy mode the jump does not lift the body in its first 0.1 s.
        Assert.All(Scenes.animals, a => Assert.Equal(0, a.body.transform.position.y));

        Host.Run(0.2f, "q");
        Host.Frame("2");
        float[] crazyShake = Spans(0, a => Signed(a.head.transform.localEulerAngles.y));
        // The crazy shake span must be more than three times the plain one for every animal.
        Assert.All(plainShake.Zip(crazyShake), pair => Assert.True(pair.Second > pair.First * 3));

        Host.Run(0.2f, "q");
        Host.Run(0.1f, "3");
        // After the tip each body lies at 270 degrees of pitch and has risen above 0.1.
        Assert.All(Scenes.animals, a => Assert.Equal(270, a.body.transform.localEulerAngles.x));
        Assert.All(Scenes.animals, a => Assert.True(a.body.transform.position.y > 0.1f));
    }

    [Fact]
    public void AHigherLevelWidensEachMove()
    {
        StartFarm();
        Host.Frame("1");
        // Each first Spans call at a new level only lets the move settle; its result is dropped,
        // and the second call is the one compared.
        Spans(0, a => a.head.transform.localEulerAngles.x);
        float[] low = Spans(0, a => a.head.transform.localEulerAngles.x);
        Spans(3, a => a.head.transform.localEulerAngles.x);
        Assert.All(low.Zip(Spans(3, a => a.head.transform.localEulerAngles.x)), pair => Assert.True(pair.Second > pair.First * 3));

        Host.Run(0.2f, "q");
        Host.Frame("2");
        Spans(0, a => Signed(a.head.transform.localEulerAngles.y));
        low = Spans(0, a => Signed(a.head.transform.localEulerAngles.y));
        Spans(3, a => Signed(a.head.transform.localEulerAngles.y));
        Assert.All(low.Zip(Spans(3, a => Signed(a.head.transform.localEulerAngles.y))), pair => Assert.True(pair.Second > pair.First * 2));

        Host.Run(0.2f, "q");
        Host.Frame("3");
        low = Spans(0, a => a.body.transform.position.y);
        Spans(3, a => a.body.transform.position.y);
        Assert.All(low.Zip(Spans(3, a => a.body.transform.position.y)), pair => Assert.True(pair.Second > pair.First * 2));
    }

    [Fact]
    public void ANonzeroTempoHalvesTheStep()
    {
        StartFarm();
        Host.Run(0.2f, "1");
        // The step after a nod at the track's own tempo is the baseline.
        float slow = Time.fixedDeltaTime;
        // The track's own tempo, 0, is read back each frame, so the test sets it before each one.
        for (float end = Time.time + 0.1f; Time.time < end;)
        {
            MusicController.getTempo = 1;
            Host.Frame();
        }
        // Compared to five decimal places; from a step of 0.02 s this expects 0.01 s.
        Assert.Equal(slow / 2, Time.fixedDeltaTime, 5);
    }

    [Fact]
    public void ScreenControllerProjectsTheMeshBoundsEveryFrame()
    {
        // Nothing is asserted: the test passes when half a second of frames runs without an
        // exception.
        StartFarm();
        // Update reads the MeshFilter's bounds and the camera each frame, and throws without them.
        Host.Run(0.5f);
    }
}
