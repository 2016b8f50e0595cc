// Each job of the game, driven through the level "lvlscene" as the start builds it, with the engine stand-in's
// frames and keys; what the scripts did is read back from their own objects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test builds a fresh level in its constructor. Engine's state is static and shared, which
/// is why the assembly turns off parallel test runs.
/// </summary>
public class LevelTests
{
    readonly maincontrol control;

    public LevelTests()
    {
        // A previous test may have quit with escape, so the flag is cleared before the next run.
        Engine.quit = false;
        lvlscene.Register();
        SceneManager.LoadScene("lvlscene");
        // This first frame drops the previous test's objects, builds the level and runs its first
        // Update, so control is already awake when found.
        Engine.Frame("");
        control = Find<maincontrol>("controlcube");
    }

    /// <summary>
    /// GameObject.Find skips inactive objects, so this throws a NullReferenceException for a name
    /// that is inactive or gone.
    /// </summary>
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static float Z(GameObject o) => o.transform.position.z;

    /// <summary>
    /// Children are sorted by z, so index 0 is the rearmost; the enumerator walks a copy of the
    /// child list.
    /// </summary>
    static List<Transform> Children(GameObject parent) => parent.transform.Cast<Transform>().OrderBy(t => t.position.z).ToList();

    static void Frames(int count, string key)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(key);
    }

    /// <summary>
    /// The hero must be exactly .5 above the point, so a point at y 1 puts it at y 1.5; x and z
    /// must match exactly too.
    /// </summary>
    void AssertOn(GameObject point)
    {
        Vector3 p = point.transform.position, hero = control.hero.transform.position;
        Assert.Equal(new[] { p.x, p.y + .5f, p.z }, new[] { hero.x, hero.y, hero.z });
    }

    // With the hero jumping, so that the game goes on: the holder fills up to max objects, spacing apart give or take
    // spread; the first is kept until it is more than lifedistance behind controlcube, then dropped, the live count
    // falls by one, and the next frame puts a new one spacing ahead of the last.
    void Streams(GameObject holder, Func<int> live, int max, float spacing, float spread, float lifedistance)
    {
        // Pressing space every frame keeps the hero jumping, and max frames give the holder room
        // to fill.
        Frames(max, "space");
        var objects = Children(holder);
        Assert.Equal(max, live());
        Assert.Equal(max, objects.Count);
        for (int i = 1; i < max; i++)
            Assert.InRange(objects[i].position.z - objects[i - 1].position.z, spacing - spread, spacing + spread);
        var first = objects[0].gameObject;
        // The loop stops once first is destroyed, since a destroyed Object converts to false. The
        // 200-frame cap keeps a stream that never drops from hanging the test; in that case the
        // assert after the loop fails.
        for (int i = 0; first && i < 200; i++)
        {
            Assert.True(Z(first) + lifedistance >= Z(control.gameObject));
            Engine.Frame("space");
        }
        Assert.True(Z(first) + lifedistance < Z(control.gameObject));
        Assert.Equal(max - 1, live());
        // The replacement comes one frame after the drop and, after sorting, is the frontmost, so
        // only the last gap is checked.
        Engine.Frame("space");
        objects = Children(holder);
        Assert.Equal(max, live());
        Assert.InRange(objects[max - 1].position.z - objects[max - 2].position.z, spacing - spread, spacing + spread);
    }

    [Fact]
    public void LanesSpawnCarsAheadMoveBackAndDropThemBehind()
    {
        var lane = control.carparentr2.GetComponent<objgenerator1>();
        float z = Z(lane.gameObject);
        Engine.Frame("");
        // carparentr2 has relspeed 2, so one frame moves its z down by 2, compared to 3 decimals.
        Assert.Equal(z - lane.relspeed, Z(lane.gameObject), 3);
        // Spacing is relspeed × makespeedreal, 2 × 10 = 20 for this lane, with a spread of
        // objappartchance × 2.
        Streams(lane.gameObject, () => lane.liveobj, lane.maxobj, lane.relspeed * lane.makespeedreal,
            lane.objappartchance * lane.relspeed, control.tempcar.GetComponent<objinfo1>().farlifedistance);
        // After one drop and one spawn, the ids from back to front are expected to read 2 to
        // maxobj + 1, one apart in spawn order.
        Assert.Equal(Enumerable.Range(2, lane.maxobj), Children(lane.gameObject).Select(t => t.gameObject.GetComponent<objinfo1>().objid));

        var barrier = control.barrierparentm.GetComponent<objgenerator1>();
        var barriers = Children(barrier.gameObject);
        // The scene gives the barrier lane relspeed 0, but by now it must equal control.speed, .5.
        Assert.Equal(control.speed, barrier.relspeed);
        for (int i = 1; i < barriers.Count; i++)
            Assert.Equal(barrier.staticdist, barriers[i].position.z - barriers[i - 1].position.z, 3);
    }

    [Fact]
    public void FrontCarsStayAheadWhileTheirLaneSpawnsAndDropsCars()
    {
        var front = GameObject.Find("frontcars").GetComponent<frontcarsmovement>();
        // The band is the scene's vibration, .1 on either side of wanteddist.
        Assert.InRange(Z(front.gameObject), front.wanteddist - front.vibration, front.wanteddist + front.vibration);
        var lane = Find<cargenerator>("frontcarparent");
        // The scene gives .5 × 10 = 5 as the spacing and carappartchance × .5 as the spread.
        Streams(lane.gameObject, () => lane.livecars, lane.maxcars, lane.relspeed * lane.makespeedreal,
            lane.carappartchance * lane.relspeed, lane.carsample.GetComponent<carinfo>().farlifedistance);
        Assert.Equal(Enumerable.Range(2, lane.maxcars), Children(lane.gameObject).Select(t => t.gameObject.GetComponent<carinfo>().carid));
        // The front cars must still be ahead of controlcube after the whole stream has run.
        Assert.True(Z(front.gameObject) > Z(control.gameObject));
    }

    [Fact]
    public void RoadLinesStreamAtTheGameSpeedAndEnvLinesFillTheirParent()
    {
        var lines = Find<roadlinegenerator>("roadlines");
        // Road lines are placed a fixed linedistance apart, so only .001 of float error is
        // allowed.
        Streams(lines.gameObject, () => lines.livelines, lines.maxlines, lines.linedistance, .001f,
            lines.roadlinesample.GetComponent<roadlinelife>().distance);
        Assert.Equal(control.speed, lines.speed);

        var env = control.lineparents.GetComponent<envgenerator>();
        // lineparents also holds the roadlines holder. Its GetComponent gives null, which converts
        // to false and filters it out.
        var envlines = Children(control.lineparents).Where(t => t.gameObject.GetComponent<roadlinelife>());
        // The expected z values are linedistance, 2 × linedistance, and so on up to maxlines ×
        // linedistance, in that order.
        Assert.Equal(Enumerable.Range(1, env.maxlines).Select(i => i * env.linedistance), envlines.Select(t => t.position.z));
    }

    [Fact]
    public void SceneryStreamsAtTheGameSpeed()
    {
        var scenery = Find<staticenvgenerator1>("staticenv");
        Streams(scenery.gameObject, () => scenery.liveobj, scenery.maxobj, scenery.distance, .001f,
            scenery.objsample.GetComponent<staticenvobjinfo1>().distance);
        Assert.Equal(control.speed, scenery.speed);
    }

    [Fact]
    public void SpaceJumpsAlongTheCarThenOnToTheNextAndNotBeyondFarmovez()
    {
        var car = control.car.GetComponent<objinfo1>();
        // control.car is set in the constructor's frame, but the hero stands on its first left
        // point only after one more frame.
        Engine.Frame("");
        AssertOn(car.pointL[0]);
        for (int i = 1; i < car.pointL.Length; i++)
        {
            int score = control.score;
            // Each space scores givescorejump × multiplier at once; the hero reaches the next
            // point a frame later.
            Engine.Frame("space");
            Assert.Equal(score + control.givescorejump * control.multiplier, control.score);
            Engine.Frame("");
            AssertOn(car.pointL[i]);
        }
        int before = control.score;
        // On the last point, space scores givescorenextcar × multiplier. Two quiet frames later
        // the hero is on the first left point of the car whose objid is one higher.
        Engine.Frame("space");
        Assert.Equal(before + control.givescorenextcar * control.multiplier, control.score);
        Frames(2, "");
        var next = control.car.GetComponent<objinfo1>();
        Assert.Equal(car.objid + 1, next.objid);
        AssertOn(next.pointL[0]);

        // Two jumps along, a step to the lane's other side, its cars cut there to a single point, lands on that point.
        foreach (Transform t in control.carparentl1.transform)
            t.gameObject.GetComponent<objinfo1>().pointR = new[] { t.gameObject.GetComponent<objinfo1>().pointR[0] };
        Frames(2, "space");
        Engine.Frame("z");
        Frames(2, "");
        AssertOn(control.car.GetComponent<objinfo1>().pointR[0]);

        float relspeed = control.carparentl1.GetComponent<objgenerator1>().relspeed;
        // The hero jumps until its z passes farmovez plus one frame of this lane's movement, for
        // at most 200 frames; from there, space must add nothing.
        for (int i = 0; i < 200 && Z(control.hero) <= control.farmovez + relspeed; i++)
            Engine.Frame("space");
        before = control.score;
        Engine.Frame("space");
        Assert.Equal(before, control.score);
    }

    [Fact]
    public void ZAndXWalkTheLanesInTheirOrderOntoTheNearestCarAheadAndStopAtEitherEnd()
    {
        // heroposx after the key, its lane, multiplier, and whether the hero stands on the car's left points
        var walk = new (string key, float x, GameObject lane, int multiplier, bool left)[]
        {
            ("x", -.5f, control.barrierparentm, 6, true),
            ("x", -.1f, control.carparent0, 0, false),
            ("x", .1f, control.carparent0, 0, true),
            ("x", 1, control.carparentr1, 4, false),
            ("x", 2, control.carparentr1, 4, true),
            ("x", 3, control.carparentr2, 3, false),
            ("x", 4, control.carparentr2, 3, true),
            ("z", 3, control.carparentr2, 3, false),
            ("z", 2, control.carparentr1, 4, true),
            ("z", 1, control.carparentr1, 4, false),
            ("z", .1f, control.carparent0, 0, true),
            ("z", -.1f, control.carparent0, 0, false),
            ("z", -.5f, control.barrierparentm, 6, true),
            ("z", -1, control.carparentl1, 10, true),
            ("z", -2, control.carparentl1, 10, false),
            ("z", -3, control.carparentl2, 1, true),
            ("z", -4, control.carparentl2, 1, false),
        };
        // Each step takes three frames. The key changes heroposx at once, the next quiet frame
        // sets objparent, multiplier and car, and the frame after puts the hero on the car. x
        // raises heroposx and z lowers it, in uneven steps such as -.5 to -.1 to .1 to 1.
        foreach (var step in walk)
        {
            Engine.Frame(step.key);
            Assert.Equal(step.x, control.heroposx);
            // The hero's position is read before the frame that picks the car, because the nearest
            // car is measured from this z.
            var hero = control.hero.transform.position;
            Engine.Frame("");
            Assert.Same(step.lane, control.objparent);
            Assert.Equal(step.multiplier, control.multiplier);
            // The nearest car is the lane's car at or ahead of that z with the smallest
            // straight-line distance to the hero.
            var nearest = Children(step.lane).Where(t => t.position.z >= hero.z).OrderBy(t => Vector3.Distance(t.position, hero)).First();
            Assert.Same(nearest.gameObject, control.car);
            Engine.Frame("");
            var car = control.car.GetComponent<objinfo1>();
            AssertOn((step.left ? car.pointL : car.pointR)[0]);
            // At either end, a further press must leave heroposx where it is.
            if (step.x == -4 || step.x == 4)
            {
                Engine.Frame(step.key);
                Assert.Equal(step.x, control.heroposx);
            }
        }
    }

    [Fact]
    public void FallingBehindEndsTheGameWithTheScoreRRestartsAndEscapeQuits()
    {
        Engine.Frame("space");
        // Pressing r during play must not reload the level: the same maincontrol is still found
        // two frames later.
        Frames(2, "r");
        Assert.Same(control, Find<maincontrol>("controlcube"));
        // With no key pressed the hero falls behind. The loop waits up to 200 frames for gameflag
        // to leave 1.
        for (int i = 0; i < 200 && control.gameflag == 1; i++)
            Engine.Frame("");
        Assert.True(Z(control.hero) <= control.gameoverz);
        Assert.False(control.maincanvas.activeSelf);
        Assert.True(control.gameovercanvas.activeSelf);
        // The expected text is the score from the single jump in the test's first frame.
        Assert.Equal("10", control.gameoverscoretext.text);
        var lanes = Children(control.carparents);
        var stopped = lanes.Select(t => t.position.z).ToList();
        // After game over, the lanes must stay where they are through a further frame.
        Engine.Frame("");
        Assert.Equal(stopped, lanes.Select(t => t.position.z));

        // Here r reloads the level. LoadScene takes effect only at the start of the next frame, so
        // two frames pass before the new controlcube is found.
        Frames(2, "r");
        var fresh = Find<maincontrol>("controlcube");
        Assert.NotSame(control, fresh);
        Assert.Equal(0, fresh.score);
        Assert.True(fresh.maincanvas.activeSelf);
        // Escape must set Engine.quit, the flag that ends Program's loop.
        Engine.Frame("escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void HudFollowsScoreMultiplierAndPoints()
    {
        // A jump, then a step onto the barrier lane, where the walk test expects multiplier 6,
        // then a quiet frame for the HUD to update.
        Engine.Frame("space");
        Engine.Frame("x");
        Engine.Frame("");
        var ui = Find<mainui>("maincanvas");
        Assert.Equal(new[] { "10", "Multiplier x6", "Jump +1", "Car jump +3" },
            new[] { ui.scoretext.text, ui.multipliertext.text, ui.forjumptext.text, ui.fornextcartext.text });
    }
}
