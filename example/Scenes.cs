// The host's part: builds each scene's objects, with the names and tags the game's scripts look up,
// and registers them with the stand-in for the Unity engine. Missing art (sprites, sounds,
// animations) is a blank placeholder. The tests build on the same scenes.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

/// <summary>
/// Builds every scene from code, calling Host.Register in a fixed order, so each scene's build
/// index is its place in that order: Home 0, Map 1, SelectLevel 2, Level11 to Level310 at 3 to 32,
/// and TrackMaker 33.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// There are 30 level scenes (3 worlds of 10). The 96 main-track points are 3.75 degrees apart
    /// around the loop, so on a radius of 30 each point lies about 1.96 units from the next.
    /// </summary>
    public const int Worlds = 3, Levels = 10, TrackPoints = 96, BranchPoints = 10;
    public const float Radius = 30;
    /// <summary>The main-track points where the level's parts stand; the train starts at 2 to 4.</summary>
    public const int TutorialAt = 12, SavePointAt = 20, HitAt = 40, CrossingAt = 50, RequiredAt = 60, RotateAt = 66, FastTurnAt = 72, FinishAt = 84;

    /// <summary>
    /// The order of these calls fixes the scene indices that Application.LoadLevel(int) and
    /// Application.loadedLevel use, so reordering or inserting a scene shifts every later index.
    /// </summary>
    public static void Register()
    {
        Host.Register("Home", Home);
        Host.Register("Map", Map);
        Host.Register("SelectLevel", SelectLevel);
        for (int world = 1; world <= Worlds; world++)
            for (int level = 1; level <= Levels; level++)
            {
                // A C# for loop shares one variable across all its passes, so without this copy
                // every registered lambda would read the loop's final value, 11. Only the level
                // number reaches the builder, so the three worlds' versions of a level are built
                // alike.
                int number = level;
                Host.Register("Level" + world + level, () => Level(number));
            }
        Host.Register("TrackMaker", TrackMaker);
    }

    /// <summary>
    /// The parent is set before the position, so the position is an offset from the parent, or a
    /// world position when the parent is null.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, Vector3 at = default)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.localPosition = at;
        return g;
    }

    /// <summary>
    /// Each component gets its own named object. When on is false the component starts disabled,
    /// and Host gives it no Start until it is enabled.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, bool on = true) where T : Behaviour, new()
    {
        T c = Make(name, parent).AddComponent<T>();
        c.enabled = on;
        return c;
    }

    /// <summary>
    /// The object is made inactive after it is tagged, so it keeps its tag while hidden.
    /// </summary>
    static GameObject Tagged(string name, string tag, bool on = true)
    {
        GameObject g = Make(name);
        g.tag = tag;
        g.SetActive(on);
        return g;
    }

    static void SoundsObject()
    {
        Sounds sounds = Make("Sounds").AddComponent<Sounds>();
        sounds.tap = Add<AudioSource>("Tap", sounds.transform);
        sounds.win = Add<AudioSource>("Win", sounds.transform);
        sounds.lose = Add<AudioSource>("Lose", sounds.transform);
    }

    /// <summary>Waypoints facing along the track, in track order.</summary>
    static Transform Track(string name, int count, Func<int, Vector3> at)
    {
        // Each point faces from the point before it to the point after it, so the callback is also
        // evaluated at -1 and at count. For the periodic main loop, point 0 therefore faces from
        // point 95 toward point 1.
        Transform track = Make(name).transform;
        for (int i = 0; i < count; i++)
            Make("Point" + i, track, at(i)).transform.rotation = Quaternion.LookRotation(at(i + 1) - at(i - 1));
        return track;
    }

    /// <summary>A loop with two hills; it climbs from point 0 to 12, drops to 36, climbs to 60, drops to 84.</summary>
    public static Vector3 MainPoint(int i)
    {
        // For example, point 12 gives a = π/4, so sin(2a) = 1 and the height is 9, the first
        // hilltop. Point 36 gives sin(2a) = -1, height 1. The height stays between 1 and 5 + 4 =
        // 9.
        double a = 2 * Math.PI * i / TrackPoints;
        return new Vector3(Radius * (float)Math.Sin(a), 5 + 4 * (float)Math.Sin(2 * a), Radius * (float)Math.Cos(a));
    }

    /// <summary>
    /// The three stars start inactive. Rating.Show turns on the first ones in turn and sets each
    /// one's "Show" trigger, and the example counts the active children as the stars earned.
    /// </summary>
    static Rating Stars(Transform parent)
    {
        Rating rating = Make("Rating", parent).AddComponent<Rating>();
        for (int i = 0; i < 3; i++)
        {
            GameObject star = Make("Star" + i, rating.transform);
            star.AddComponent<Animator>();
            star.SetActive(false);
        }
        return rating;
    }

    static void Home()
    {
        Add<AudioSource>("BG");
        SoundsObject();
        Canvas rateCanvas = Add<Canvas>("RateCanvas");
        rateCanvas.gameObject.AddComponent<ShareApp>();
        Image soundButton = Add<Image>("SoundButton");
        soundButton.sprite = new Sprite { name = "on" };
        soundButton.gameObject.AddComponent<SoundManager>().off = new Sprite { name = "off" };
        Make("Buttons").AddComponent<Home>();

        GameObject city = Make("City");
        // The home track has 16 points on a circle of radius 10 at height 1, 22.5 degrees apart.
        // The train starts on point 0.
        Transform track = Track("HomeTrack", 16, i => new Vector3(10 * (float)Math.Sin(i * Math.PI / 8), 1, 10 * (float)Math.Cos(i * Math.PI / 8)));
        GameObject train = Make("HomeTrain", null, track.GetChild(0).position);
        Follow follow = train.AddComponent<Follow>();
        follow.wayPoints = track;
        Home1 home = Make("Home1").AddComponent<Home1>();
        home.city = city;
        home.track = track.gameObject;
        home.Splash = Make("Splash");
        home.fps = follow;

        // Effects over the city.
        GameObject fireworks = Make("Fireworks", null, new Vector3(0, 20, 0));
        // The fireworks loop, so they stay alive until stopped. The sparks' 0.8 s duration lets
        // them die without being stopped.
        fireworks.AddComponent<ParticleSystem>().loop = true;
        fireworks.AddComponent<CFX_AutoStopLoopedEffect>();
        fireworks.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        fireworks.AddComponent<CFX_Demo_Translate>();
        GameObject sparks = Make("Sparks", null, new Vector3(0, 15, 0));
        sparks.AddComponent<ParticleSystem>().duration = 0.8f;
        sparks.AddComponent<CFX_AutoDestructShuriken>();
        sparks.AddComponent<CFX_Demo_RandomDir>();
        sparks.AddComponent<CFX_Demo_RandomDirectionTranslate>();
        Make("Windmill", null, new Vector3(5, 0, 5)).AddComponent<CFX_AutoRotate>().rotation = new Vector3(0, 90, 0);
        GameObject demoCamera = Make("DemoCamera", null, new Vector3(0, 10, -25));
        demoCamera.AddComponent<Camera>();
        demoCamera.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = city.transform;
    }

    static void Map()
    {
        Make("Map").AddComponent<Map>();
        Add<Text>("Stars").gameObject.AddComponent<ShowStar>();
        // These are the stars needed to open worlds 1, 2 and 3, indexed by world - 1. Raising
        // Worlds past 3 without adding entries would index past the end of the array.
        int[] need = { 0, 20, 40 };
        for (int w = 1; w <= Worlds; w++)
        {
            MapManager world = Make("World" + w).AddComponent<MapManager>();
            world.world = w;
            world.need = need[w - 1];
            Add<Image>("Button", world.transform);
            Add<Text>("Need", Make("Lock", world.transform).transform);
        }
    }

    static void SelectLevel()
    {
        Make("SelectLevel").AddComponent<SelectLevel>();
        // The load animator, the loading canvas and its fill start off, with the fill empty, until
        // a level load begins.
        Add<Animator>("load", null, false);
        Canvas canvas = Add<Canvas>("LoadingCanvas", null, false);
        LoadManager loader = Make("LoadManager").AddComponent<LoadManager>();
        loader.fill = Add<Image>("Fill", canvas.transform);
        loader.fill.fillAmount = 0;
        loader.percentage = Add<Text>("Percentage", canvas.transform);
        Add<Text>("SelectLevelText").text = "Select a level";
        for (int n = 1; n <= Levels; n++)
        {
            // Each button is named by its level number, so "Level1" is the button the example
            // presses. Its stars sit under the button as its Rating.
            GameObject button = Make("Level" + n);
            Add<Text>("Label", button.transform).text = n.ToString();
            Add<Image>("Frame", button.transform);
            Make("Lock", button.transform);
            Stars(button.transform);
            button.AddComponent<LevelManager>();
        }
    }

    /// <summary>
    /// Returns the screen's canvas disabled, and hands back through anim the animator on its
    /// "Panel" child.
    /// </summary>
    static Canvas Screen(string name, out Animator anim)
    {
        Canvas canvas = Add<Canvas>(name, null, false);
        anim = Add<Animator>("Panel", canvas.transform);
        return canvas;
    }

    /// <summary>
    /// The trigger box is 4 wide and tall but only 0.5 thick along the track, and it faces the way
    /// the track runs. A cart therefore enters it as it passes the waypoint.
    /// </summary>
    static GameObject Zone(string name, Transform track, int at)
    {
        GameObject zone = Make(name);
        zone.transform.position = track.GetChild(at).position;
        zone.transform.rotation = track.GetChild(at).rotation;
        BoxCollider box = zone.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(4, 4, 0.5f);
        return zone;
    }

    /// <summary>
    /// The cart stands on waypoint at, and its Coaster index is set to one past it. Only the lead
    /// cart, the one with no lead, gets a Rigidbody. That body is kinematic, so Host's fixed step
    /// does not move it by velocity.
    /// </summary>
    static Coaster Cart(string name, Transform main, Transform branch, int at, Transform lead)
    {
        GameObject cart = Make(name);
        cart.tag = "Cart";
        cart.transform.position = main.GetChild(at).position;
        cart.transform.rotation = main.GetChild(at).rotation;
        GameObject rider = Make("Rider", cart.transform, new Vector3(0, 0.5f, 0));
        Add<Animator>("Model", rider.transform);
        // The rider's capsule starts disabled, so only the cart's box takes part in trigger
        // overlaps.
        rider.AddComponent<CapsuleCollider>().enabled = false;
        BoxCollider box = cart.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(1, 1, 1.5f);
        cart.AddComponent<RagDoll>().noofpeople = 1;
        if (lead == null) cart.AddComponent<Rigidbody>().isKinematic = true;
        Coaster coaster = cart.AddComponent<Coaster>();
        coaster.wayPoints = main;
        coaster.wayPoints2 = branch;
        coaster.index = at + 1;
        coaster.lead = lead;
        return coaster;
    }

    /// <summary>
    /// The level number changes only the tutorial: level 1 gets Tutorial, level 2 gets Tutorial2,
    /// and the other levels get neither.
    /// </summary>
    static void Level(int level)
    {
        Add<AudioSource>("BG");
        Add<AudioSource>("Train").gameObject.AddComponent<VolumeControl>();
        Add<AudioSource>("Gamewin");
        Add<AudioSource>("Gameover");
        SoundsObject();

        Canvas complete = Screen("Complete", out Animator animComplete);
        Rating rating = Stars(complete.transform);
        Text collected = Add<Text>("CollectedStars", complete.transform);
        Canvas pause = Screen("PauseCanvas", out Animator animPause);
        Canvas failed = Screen("FailedCanvas", out Animator animFailed);
        Rate rate = Make("Rate").AddComponent<Rate>();
        Add<Animator>("Prompt", rate.transform);

        // The child order matters: Slot is child 0, Knob is child 1 and the handle is child 2,
        // which is how the example finds the speed lever.
        GameObject vertical = Make("Vertical");
        Make("Slot", vertical.transform);
        Make("Knob", vertical.transform);
        Handle lever = Make("Handle", vertical.transform).AddComponent<Handle>();
        Handle horizontal = Make("Horizontal").AddComponent<Handle>();

        Tagged("SavePointMessage", "SavePoint").AddComponent<Animator>();
        Tagged("Continue", "continue").AddComponent<Animator>().enabled = false;
        Tagged("Barrier", "Stop").AddComponent<Animator>();
        Tagged("Loading", "Loading").AddComponent<Image>().enabled = false;
        Tagged("Player", "Player").AddComponent<Animator>();

        Transform main = Track("WayPoints", TrackPoints, MainPoint);
        // The branch leaves the main track at the crossing, heading the way the main track runs
        // there. Its points are 2 units apart and drop 0.3 each, so point 9 lies 18 units ahead
        // and 2.7 lower.
        Vector3 start = MainPoint(CrossingAt), ahead = (MainPoint(CrossingAt + 1) - MainPoint(CrossingAt - 1)).normalized;
        Transform branch = Track("WayPoints2", BranchPoints, j => start + ahead * (2 * j) + Vector3.up * (-0.3f * j));

        // The carts stand on points 4, 3 and 2 from front to back. Each later cart takes the one
        // in front of it as its lead.
        Coaster engine = Cart("Engine", main, branch, 4, null);
        Coaster second = Cart("Cart1", main, branch, 3, engine.transform);
        Coaster third = Cart("Cart2", main, branch, 2, second.transform);
        engine.css = new[] { second, third };
        Gravity gravity = engine.gameObject.AddComponent<Gravity>();
        gravity.origin = engine.transform;
        // The Forward marker rides 2 units ahead of the engine, in the engine's own frame.
        gravity.forword = Make("Forward", engine.transform, new Vector3(0, 0, 2)).transform;

        User user = Make("User").AddComponent<User>();
        user.h = horizontal;
        user.v = lever;
        user.g = gravity;
        Game game = Make("Game").AddComponent<Game>();

        // The timer bar is a 200 by 20 rect, and the level's timer is set to 60.
        var fill = new GameObject("TimerFill", typeof(RectTransform));
        ((RectTransform)fill.transform).rect = new Rect(0, 0, 200, 20);
        fill.AddComponent<Image>();
        Timer timer = Make("Timer").AddComponent<Timer>();
        timer.fill = (RectTransform)fill.transform;
        timer.time = 60;

        // The finish sits at point 84, the bottom of the second drop (height 1). The end-of-level
        // logic gets every screen, animator and the rating from here.
        Over over = Zone("Finish", main, FinishAt).AddComponent<Over>();
        over.complete = complete;
        over.pause = pause;
        over.Failed = failed;
        over.animComplete = animComplete;
        over.animPause = animPause;
        over.animFailed = animFailed;
        over.rating = rating;
        over.tm = timer;
        over.collectedStars = collected;
        over.rate = rate;
        Quit quit = Make("Quit").AddComponent<Quit>();
        quit.me = pause;
        quit.anim = animPause;
        quit.pause = pause;
        quit.score = complete;
        quit.failed = failed;
        quit.over = over;

        // Cameras: the follow rig on the lead cart, a side view, and the rotating pivot.
        GameObject rig = Make("CameraRig", null, engine.transform.position);
        GameObject pivot = Make("Pivot", rig.transform, new Vector3(0, 2, 0));
        Camera follow = Add<Camera>("FollowCamera", pivot.transform);
        follow.transform.localPosition = new Vector3(0, 1, -6);
        follow.tag = "MainCamera";
        rig.AddComponent<AutoCam>().m_Target = engine.transform;
        Camera side = Add<Camera>("SideCamera", null, false);
        GameObject multiCam = Make("MultiCam", null, new Vector3(0, 30, 0));
        CameraRotation camRot = multiCam.AddComponent<CameraRotation>();
        camRot.pivot = multiCam.transform;
        Camera rotating = Add<Camera>("RotatingCamera", multiCam.transform, false);
        multiCam.SetActive(false);
        ChangeCamera change = Make("ChangeCamera").AddComponent<ChangeCamera>();
        change.Cameras = new[] { follow, side, rotating };
        change.camRot = camRot;

        // The save point at point 20 knows all three carts and the rotating camera's pivot.
        SavePoint save = Zone("SavePoint", main, SavePointAt).AddComponent<SavePoint>();
        save.coasters = new[] { engine, second, third };
        save.multiCam = multiCam.transform;
        save.nextTime = 40;
        GameObject hit = Zone("Hit", main, HitAt);
        hit.tag = "Hit";
        hit.AddComponent<Stop>();
        Crossing crossing = Zone("Crossing", main, CrossingAt).AddComponent<Crossing>();
        crossing.h = horizontal;
        // The crossing zone is given a switch-lever band of -0.5 to 0.5, and the required zone a
        // speed-lever band of 0.5 to 1. The Send point is 10 above point 60.
        crossing.minHorizontal = -0.5f;
        crossing.maxHorizontal = 0.5f;
        Required required = Zone("Required", main, RequiredAt).AddComponent<Required>();
        required.MinVertical = 0.5f;
        required.MaxVertical = 1;
        required.send = Make("Send", null, MainPoint(RequiredAt) + new Vector3(0, 10, 0)).transform;
        Zone("Rotate", main, RotateAt).AddComponent<Rotate>();
        Zone("FastTurn", main, FastTurnAt).AddComponent<FastTurn>();

        for (int i = 0; i < 3; i++)
        {
            // The three fans stand 4, 5 and 6 units along x from the finish, and each has its own
            // cheer sound.
            GameObject fan = Make("Fan" + i, null, MainPoint(FinishAt) + new Vector3(4 + i, 0, 0));
            fan.AddComponent<Animator>();
            fan.AddComponent<Cheer>().As = Add<AudioSource>("Cheer", fan.transform);
        }

        // The freeze message object and its child start inactive. The tutorials switch it on when
        // play starts.
        ShowMessage freez = Make("Freez").AddComponent<ShowMessage>();
        freez.message = Make("Message", freez.transform);
        freez.message.SetActive(false);
        freez.gameObject.SetActive(false);
        if (level == 1)
        {
            // The tutorial zone starts disabled, but Host still delivers OnTriggerEnter to
            // disabled behaviours, so it can react when the carts reach point 12. Its two prompts
            // start inactive, and the example looks them up by name.
            Tutorial tutorial = Zone("Tutorial", main, TutorialAt).AddComponent<Tutorial>();
            tutorial.enabled = false;
            tutorial.list = new[] { Tagged("PushUp", "Untagged", false), Tagged("PullDown", "Untagged", false) };
            tutorial.vertical = lever;
            tutorial.horizontal = horizontal;
            tutorial.Freez1 = freez;
            game.tutorial = tutorial;
        }
        else if (level == 2)
        {
            // Tutorial2 is not a zone. Its Start, which shows the "Switch" prompt, runs only once
            // something enables it.
            Tutorial2 tutorial2 = Make("Tutorial2").AddComponent<Tutorial2>();
            tutorial2.enabled = false;
            tutorial2.list = new[] { Tagged("Switch", "Untagged", false) };
            tutorial2.horizontal = horizontal;
            tutorial2.Freez1 = freez;
            game.tutorial2 = tutorial2;
        }
    }

    static void TrackMaker()
    {
        GameObject builder = Make("Builder", null, new Vector3(0, 10, 0));
        TrackMaker maker = builder.AddComponent<TrackMaker>();
        // The builder's body is not kinematic, so Host moves the builder by its velocity on every
        // fixed step.
        maker.body = builder.AddComponent<Rigidbody>();
        maker.left = Make("Left", builder.transform, new Vector3(-1, 0, 0)).transform;
        maker.right = Make("Right", builder.transform, new Vector3(1, 0, 0)).transform;
        maker.bottom = Make("Bottom", builder.transform, new Vector3(0, -0.5f, 0)).transform;
        maker.wayPoints = Make("WayPoints");
        maker.wayPoints2 = Make("WayPoints2");
        maker.point = Make("Point");
        maker.pillor = Make("Pillor");
        // The pillar template has four legs, and each leg's line starts with three zero points.
        foreach (var (name, x, y) in new[] { ("TopLeft", -1f, 0f), ("TopRight", 1f, 0f), ("KneeLeft", -1.5f, -2f), ("KneeRight", 1.5f, -2f) })
            Make(name, maker.pillor.transform, new Vector3(x, y, 0)).AddComponent<LineRenderer>().positionCount = 3;
        maker.line = Make("Rail").AddComponent<LineRenderer>();
        maker.rLine = Make("RightRail").AddComponent<LineRenderer>();
        maker.dLine = Make("BottomRail").AddComponent<LineRenderer>();
        maker.line2 = Make("Rail2").AddComponent<LineRenderer>();
        maker.rLine2 = Make("RightRail2").AddComponent<LineRenderer>();
        maker.dLine2 = Make("BottomRail2").AddComponent<LineRenderer>();
        maker.pillorSet = Make("Pillors").transform;
        maker.pillorSet2 = Make("Pillors2").transform;
        maker.horizontal = Add<Slider>("HorizontalSlider");
        maker.vertical = Add<Slider>("VerticalSlider");
        maker.speed = Add<Slider>("SpeedSlider");
        maker.go = Add<Toggle>("Go");
        // Escape gets the same Go toggle that the maker uses.
        Make("Escape").AddComponent<Escape>().go = maker.go;
    }
}
