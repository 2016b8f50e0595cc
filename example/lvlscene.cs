// The level scene "lvlscene". Unity keeps it as a scene file, which is not written here: this builds its objects
// and sets their inspector fields in code, as the scene would.
using UnityEngine;
using UnityEngine.UI;

public static class lvlscene
{
    /// <summary>
    /// Build is only stored under the scene's name. SceneManager.LoadScene records that name, and
    /// the next Engine.Frame drops every object and then calls Build, so each load or restart makes
    /// all of these objects anew.
    /// </summary>
    public static void Register() => Engine.scenes["lvlscene"] = Build;

    /// <summary>
    /// Creation order matters here. GameObject.Find returns the first match in creation order, and
    /// Engine runs scripts in the order they were added. So each frame the lane, front car, road
    /// line and scenery generators run before maincontrol, and mainui runs after it.
    /// </summary>
    static void Build()
    {
        var controlcube = new GameObject("controlcube");
        // The sample must exist before any lane, because Lane reads the controlcube reference from
        // the sample's objinfo1.
        var carsample = Sample("carsample", controlcube);
        var carparents = new GameObject("carparents");
        // Five car lanes sit at x -6, -3, 0, 3 and 6. The two at positive x get rotation 180 and
        // the largest relspeeds, 1.5 and 2; the lane at -6 gets the smallest, .5. LevelTests
        // expects a lane's z to fall by its relspeed each frame, so carparentr2 loses 2 per frame.
        var carparent0 = Lane("carparent0", carparents, carsample, 0, 1, 0);
        var carparentl1 = Lane("carparentl1", carparents, carsample, -3, 1, 0);
        var carparentl2 = Lane("carparentl2", carparents, carsample, -6, .5f, 0);
        var carparentr1 = Lane("carparentr1", carparents, carsample, 3, 1.5f, 180);
        var carparentr2 = Lane("carparentr2", carparents, carsample, 6, 2, 180);
        // The barrier lane sits at x -1.5 and has its own sample, built like a car's. With
        // isstaticdistance set, LevelTests expects its barriers exactly staticdist (8) apart, and
        // expects its relspeed, given 0 here, to read as control.speed once frames have run.
        var barrierparentm = Lane("barrierparentm", carparents, Sample("barriersample", controlcube), -1.5f, 0, 0);
        barrierparentm.GetComponent<objgenerator1>().isstaticdistance = true;
        barrierparentm.GetComponent<objgenerator1>().staticdist = 8;

        var frontcars = new GameObject("frontcars");
        var movement = frontcars.AddComponent<frontcarsmovement>();
        movement.controlcube = controlcube;
        // LevelTests allows the z of frontcars to stray from wanteddist by at most this much.
        movement.vibration = .1f;
        var frontcarsample = new GameObject("frontcarsample");
        var info = frontcarsample.AddComponent<carinfo>();
        // The template is disabled so Engine runs no carinfo on it. Instantiate copies public
        // fields, enabled among them, so copies start disabled as well.
        info.enabled = false;
        info.controlcube = controlcube;
        var frontcarparent = new GameObject("frontcarparent");
        frontcarparent.transform.parent = frontcars.transform;
        var cars = frontcarparent.AddComponent<cargenerator>();
        cars.controlcube = controlcube;
        cars.carsample = frontcarsample;
        // carsample and carclone start as the same template object.
        cars.carclone = frontcarsample;
        // With relspeed .5 and makespeedreal 10, LevelTests expects these cars about .5 × 10 = 5
        // apart in z, give or take carappartchance × .5.
        cars.relspeed = .5f;
        cars.makespeedreal = 10;

        var roadlinesample = new GameObject("roadlinesample");
        var life = roadlinesample.AddComponent<roadlinelife>();
        life.enabled = false;
        life.controlcube = controlcube;
        var lineparents = new GameObject("lineparents");
        var roadlines = new GameObject("roadlines");
        roadlines.transform.parent = lineparents.transform;
        var lines = roadlines.AddComponent<roadlinegenerator>();
        lines.controlcube = controlcube;
        lines.roadlinesample = roadlinesample;
        // Road lines at x 1.5 and env lines at x -1.5 share one template. LevelTests expects the
        // env lines as children of lineparents, next to the roadlines holder, and tells the two
        // apart by their roadlinelife component.
        lines.pos = new Vector3(1.5f, 0, 0);
        var env = lineparents.AddComponent<envgenerator>();
        env.roadlinesample = roadlinesample;
        env.roadlineparent = lineparents;
        env.pos = new Vector3(-1.5f, 0, 0);

        var scenerysample = new GameObject("scenerysample");
        var scenery = scenerysample.AddComponent<staticenvobjinfo1>();
        scenery.enabled = false;
        scenery.controlcube = controlcube;
        // Scenery is placed at x 10, well outside the lanes, which span -6 to 6.
        var staticenv = new GameObject("staticenv").AddComponent<staticenvgenerator1>();
        staticenv.controlcube = controlcube;
        staticenv.objsample = scenerysample;
        staticenv.pos = new Vector3(10, 0, 0);

        var maincanvas = new GameObject("maincanvas");
        var gameovercanvas = new GameObject("gameovercanvas");
        // This canvas starts inactive. GameObject.Find skips inactive objects, which is why
        // Program reaches it through control.gameovercanvas rather than by name.
        gameovercanvas.SetActive(false);
        var control = controlcube.AddComponent<maincontrol>();
        // The hero is a bare object with no components. LevelTests expects it to stand .5 above
        // whichever point it lands on.
        control.hero = new GameObject("hero");
        control.speed = .5f;
        control.tempcar = carsample;
        // carGetComponent receives the sample's first left point, a plain GameObject at (.4, 1,
        // -1), not a component.
        control.carGetComponent = carsample.GetComponent<objinfo1>().pointL[0];
        control.carparents = carparents;
        control.carparent0 = carparent0;
        control.carparentl1 = carparentl1;
        control.carparentl2 = carparentl2;
        control.carparentr1 = carparentr1;
        control.carparentr2 = carparentr2;
        control.barrierparentm = barrierparentm;
        control.lineparents = lineparents;
        control.maincanvas = maincanvas;
        control.gameovercanvas = gameovercanvas;
        control.gameoverscoretext = TextOn(gameovercanvas, "gameoverscoretext");
        var ui = maincanvas.AddComponent<mainui>();
        ui.controlcube = controlcube;
        ui.scoretext = TextOn(maincanvas, "scoretext");
        ui.multipliertext = TextOn(maincanvas, "multipliertext");
        ui.forjumptext = TextOn(maincanvas, "forjumptext");
        ui.fornextcartext = TextOn(maincanvas, "fornextcartext");
    }

    // A car (or barrier) that the lanes copy: objinfo1 disabled, so the sample itself never goes, and three points
    // a side along its roof. It faces the camera, so its left side is at +x.
    static GameObject Sample(string name, GameObject controlcube)
    {
        var sample = new GameObject(name);
        var info = sample.AddComponent<objinfo1>();
        info.enabled = false;
        info.controlcube = controlcube;
        info.pointL = Points(sample, .4f);
        info.pointR = Points(sample, -.4f);
        return sample;
    }

    static GameObject[] Points(GameObject car, float x)
    {
        var points = new GameObject[3];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = new GameObject("point");
            // z = i - 1 gives -1, 0 and 1. The position is set before parenting, and the parent
            // setter keeps the world position. Since the car is still at the origin, the stored
            // offset equals this value.
            points[i].transform.position = new Vector3(x, 1, i - 1);
            points[i].transform.parent = car.transform;
        }
        return points;
    }

    /// <summary>
    /// The holder is parented under carparents but left at the origin. Its lane x goes into
    /// generator.pos instead of into its transform.
    /// </summary>
    static GameObject Lane(string name, GameObject carparents, GameObject sample, float x, float relspeed, float rotation)
    {
        var lane = new GameObject(name);
        lane.transform.parent = carparents.transform;
        var generator = lane.AddComponent<objgenerator1>();
        // This is read from the sample, so the sample's objinfo1 must already have controlcube
        // set.
        generator.controlcube = sample.GetComponent<objinfo1>().controlcube;
        generator.objsample = sample;
        generator.objclone = sample;
        generator.pos = new Vector3(x, 0, 0);
        generator.relspeed = relspeed;
        generator.rotation = rotation;
        generator.makespeedreal = 10;
        return lane;
    }

    /// <summary>
    /// Returns the Text component rather than its object, since the canvas fields of maincontrol
    /// and mainui hold Text.
    /// </summary>
    static Text TextOn(GameObject canvas, string name)
    {
        var text = new GameObject(name);
        text.transform.parent = canvas.transform;
        return text.AddComponent<Text>();
    }
}
