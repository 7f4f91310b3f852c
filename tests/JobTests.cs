// One test a job the game offers, each started from its scene with the player's input.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test loads a scene through Host, drives it with the player's controls or the scripts'
/// public methods, and advances simulated time with Host.Run, Host.Frame or Host.RunUntil. It then
/// checks scene changes, saved PlayerPrefs values, UI state and object poses. Host.RunUntil reports
/// whether its condition came true within the given seconds, so wrapping it in Assert.True turns a
/// timeout into a failure. A scene change requested by a script is checked in Host.scene only after
/// a further frame.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void HomeScreen()
    {
        Host.Load("Home");
        // The splash is still up at 0.06 s and gone by 0.16 s.
        Host.Run(0.06f);
        Assert.NotNull(GameObject.Find("Splash"));
        Host.Run(0.1f);
        Assert.Null(GameObject.Find("Splash"));
        Follow train = Object.FindObjectOfType<Follow>();
        // The home-screen train must reach waypoint 15 within 10 s and then come round to waypoint
        // 1 within 3 s more, so its path loops.
        Assert.True(Host.RunUntil(() => train.index == 15, 10));
        Assert.True(Host.RunUntil(() => train.index == 1, 3));
        Object.FindObjectOfType<Home>().Load("Map");
        Host.Frame();
        Assert.Equal("Map", Host.scene);
        // Home is loaded again so the level button is tried from a new scene.
        Host.Load("Home");
        Object.FindObjectOfType<Home>().gotolevel();
        Host.Frame();
        Assert.Equal("SelectLevel", Host.scene);
    }

    [Fact]
    public void WorldMap()
    {
        PlayerPrefs.SetInt("Level1", 9);
        // Ten levels saved at 3 count 2 stars apiece, since Finish shows a saved value is stars
        // plus one, so the map shows 20.
        for (int n = 1; n <= 10; n++) PlayerPrefs.SetInt("Level1" + n, 3);
        Host.Load("Map");
        Host.Frame();
        Assert.Equal("20", Find<Text>("Stars").text);
        Assert.False(GameObject.Find("World2").transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal("40", GameObject.Find("World3").transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
        // World3, whose label reads 40, leaves the scene on Map with 20 stars collected, while
        // World2, whose child 1 is hidden, opens SelectLevel and sets MapManager.index to 2.
        Find<MapManager>("World3").Select();
        Host.Frame();
        Assert.Equal("Map", Host.scene);
        Find<MapManager>("World2").Select();
        Host.Frame();
        Assert.Equal(("SelectLevel", 2), (Host.scene, MapManager.index));
        Host.Press(KeyCode.Escape);
        Host.Run(0.04f);
        Assert.Equal("Home", Host.scene);
    }

    [Fact]
    public void LevelSelect()
    {
        // Saved values 4 and 2 give 3 and 1 stars, and level 3 with nothing saved shows 0. With
        // Level1 at 2, level 4 has its rating hidden (-1), shows its child 2 and does not start
        // loading.
        PlayerPrefs.SetInt("Level1", 2);
        PlayerPrefs.SetInt("Level11", 4);
        PlayerPrefs.SetInt("Level12", 2);
        Host.Load("SelectLevel");
        Host.Frame();
        Transform Button(int n) => GameObject.Find("Level" + n).transform;
        Assert.Equal(new[] { 3, 1, 0, -1 }, Enumerable.Range(1, 4).Select(n => StarsShown(Button(n).GetChild(3))));
        Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(1, 4).Select(n => Button(n).GetChild(2).gameObject.activeSelf));
        Canvas loading = Find<Canvas>("LoadingCanvas");
        Find<LevelManager>("Level4").LoadLevel();
        Host.Frame();
        Assert.False(loading.enabled);
        // Level 3 enables the loading canvas and its animator at once, before any frame runs.
        Find<LevelManager>("Level3").LoadLevel();
        Assert.True(loading.enabled && Find<Animator>("load").enabled);
        Text percentage = Find<Text>("Percentage");
        var shown = new List<string>();
        // The percentage text is sampled every frame until the scene changes, within 1 s; after
        // the first two distinct texts it must step through 25%, 50%, 75% and 100%.
        Host.RunUntil(() => { shown.Add(percentage.text); return Host.scene != "SelectLevel"; }, 1);
        Assert.Equal("Level13", Host.scene);
        Assert.Equal(new[] { "25%", "50%", "75%", "100%" }, shown.Distinct().Skip(2));
    }

    [Fact]
    public void Ride()
    {
        Host.Load("Level13");
        Coaster[] carts = Carts;
        float gap = Vector3.Distance(carts[0].transform.position, carts[1].transform.position);
        // At 2.9 s the level is still in its opening pause; 0.2 s after the lever is pushed it
        // plays.
        Host.Run(2.9f);
        Assert.True(GameState.isPaused());
        Lever.value = 1;
        Host.Run(0.2f);
        Assert.True(GameState.isPlaying());
        Host.Run(1);
        // One second later the target speed is below 0.9 while the actual vertical value has begun
        // to rise; by waypoint 18 the target passes 1.1.
        Assert.True(User.vTarget < 0.9f && User.vertical > 0);
        Assert.True(Host.RunUntil(() => carts[0].index == 18, 10));
        Assert.True(User.vTarget > 1.1f);
        // Each pair of neighbouring carts stays within 0.15 of the gap measured at load, so the
        // carts travel together.
        for (int i = 1; i < 3; i++)
            Assert.InRange(Vector3.Distance(carts[i - 1].transform.position, carts[i].transform.position), gap - 0.15f, gap + 0.15f);
        Assert.InRange(Find<Image>("TimerFill").fillAmount, 0.8f, 0.95f);
    }

    [Fact]
    public void Finish()
    {
        PlayerPrefs.SetInt("Level1", 2);
        StartLevel("Level13");
        Canvas complete = Find<Canvas>("Complete");
        // Completing the level must enable the Complete canvas within 60 s, stop the timer and
        // every cart, and give each Cheer animator the Exit trigger.
        Assert.True(Host.RunUntil(() => complete.enabled, 60));
        Timer timer = Object.FindObjectOfType<Timer>();
        Assert.False(timer.enabled);
        Assert.All(Object.FindObjectsOfType<Coaster>(), c => Assert.False(c.enabled));
        Assert.All(Object.FindObjectsOfType<Cheer>(), c => Assert.Contains("Exit", c.GetComponent<Animator>().triggers));
        Host.Run(3);
        // Stars follow the share of time left: 0.8 or more gives 3, above 0.4 gives 2, otherwise
        // 1. For example, 0.5 gives 2 stars, saved as 3 under Level13. The rating is read after 3
        // s more.
        int stars = timer.Reminder() >= 0.8f ? 3 : timer.Reminder() > 0.4f ? 2 : 1;
        Assert.Equal(stars, StarsShown(GameObject.Find("Rating").transform));
        Assert.Equal(stars + 1, PlayerPrefs.GetInt("Level13"));
        Assert.Equal(stars.ToString(), Find<Text>("CollectedStars").text);
        // With Level1 at 2, clearing level 3 makes level 4 reachable.
        Assert.Equal(4, LevelManager.reachableLevel());
        Assert.True(Find<AudioSource>("Gamewin").isPlaying);
    }

    [Theory]
    [InlineData("time")]
    [InlineData("stop")]
    [InlineData("required")]
    public void Fail(string cause)
    {
        StartLevel("Level13");
        // Each cause is staged before the run: half a second left on the timer, the Hit zone moved
        // to waypoint 9, or the Required zone moved to waypoint 10.
        if (cause == "time") Object.FindObjectOfType<Timer>().time = 0.5f;
        if (cause == "stop") MoveTo("Hit", 9);
        if (cause == "required") MoveTo("Required", 10);
        // Once the engine reaches waypoint 9, or 5 s pass, the lever is lowered to 0.4.
        Host.RunUntil(() => Engine.index >= 9, 5);
        Lever.value = 0.4f;
        Canvas failed = Find<Canvas>("FailedCanvas");
        Assert.True(Host.RunUntil(() => failed.enabled, 10));
        Assert.True(GameState.isPaused() && Find<AudioSource>("Gameover").isPlaying);
        // A stop leaves every cart disabled with a non-kinematic Rigidbody, so physics moves the
        // carts.
        if (cause == "stop") Assert.All(Carts, c => Assert.False(c.enabled || c.GetComponent<Rigidbody>().isKinematic));
        if (cause == "required")
        {
            Assert.False(Object.FindObjectOfType<AutoCam>().enabled);
            Vector3 send = GameObject.Find("Send").transform.position;
            // Failing on Required disables the follow camera and leaves the engine at least 10
            // units nearer to Send than waypoint 10 is.
            Assert.True(Vector3.Distance(Engine.transform.position, send) < Vector3.Distance(Scenes.MainPoint(10), send) - 10);
        }
    }

    [Fact]
    public void SwitchTrack()
    {
        StartLevel("Level13");
        Switch.value = 1;
        Transform branch = GameObject.Find("WayPoints2").transform;
        // start and along give the line of the branch from its waypoint 0 towards its waypoint 9.
        Vector3 start = branch.GetChild(0).position, along = (branch.GetChild(9).position - start).normalized;
        bool OnBranch(Coaster c)
        {
            Vector3 v = c.transform.position - start;
            // A cart is on the branch when it is more than 1 unit along that line and less than
            // 0.05 off it. An offset of (3, 0.02, 0) against along (1, 0, 0) projects to 3 with
            // 0.02 to the side, so it counts.
            return Vector3.Dot(v, along) > 1 && (v - along * Vector3.Dot(v, along)).magnitude < 0.05f;
        }
        foreach (Coaster cart in Carts)
            Assert.True(Host.RunUntil(() => OnBranch(cart), 30));
        // The branch ends in failure: the failed canvas shows, the camera stops following and the
        // engine is disabled.
        Assert.True(Host.RunUntil(() => Find<Canvas>("FailedCanvas").enabled, 10));
        Assert.False(Object.FindObjectOfType<AutoCam>().enabled);
        Assert.False(Engine.enabled);
    }

    [Fact]
    public void SavePointRestoresOnce()
    {
        StartLevel("Level13");
        Timer timer = Object.FindObjectOfType<Timer>();
        // The save point pauses the game within 20 s with both timer values at 40.
        Assert.True(Host.RunUntil(GameState.isPaused, 20));
        Assert.Equal((40f, 40f), (timer.time, timer.available));
        Vector3 saved = Engine.transform.position;
        int index = Engine.index;
        Assert.True(Host.RunUntil(GameState.isPlaying, 2));
        // After play resumes, no active object is tagged Hit, since FindGameObjectWithTag only
        // sees active objects.
        Assert.Null(GameObject.FindGameObjectWithTag("Hit"));
        Host.Run(2);
        // The first Retry puts the engine back at the saved index and position; a second Retry
        // starts it at waypoint 5 instead.
        Find<Over>("Finish").Retry();
        Host.Frame();
        Assert.Equal(index, Engine.index);
        Assert.True(Vector3.Distance(saved, Engine.transform.position) < 0.01f);
        Find<Over>("Finish").Retry();
        Host.Frame();
        Assert.Equal(5, Engine.index);
    }

    [Fact]
    public void PauseMenu()
    {
        StartLevel("Level13");
        Canvas pause = Find<Canvas>("PauseCanvas");
        // Escape toggles the pause canvas, with Quit.no 0 while paused and 1 while playing.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(pause.enabled && GameState.isPaused() && Quit.no == 0);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(!pause.enabled && GameState.isPlaying() && Quit.no == 1);
        Over over = Find<Over>("Finish");
        // Over.Pause and Over.Hide take effect without a frame.
        over.Pause();
        Assert.True(pause.enabled && GameState.isPaused());
        over.Hide();
        Assert.True(GameState.isPlaying());
        // Retry reloads the level, so after 0.04 s Over.me is a different instance.
        over.Retry();
        Host.Run(0.04f);
        Assert.NotSame(over, Over.me);
        Find<Over>("Finish").Next();
        Host.Frame();
        Assert.Equal("Level14", Host.scene);
        // After a failure, Escape leads Home.
        Object.FindObjectOfType<Timer>().LevelFailed();
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.Equal("Home", Host.scene);
        StartLevel("Level13");
        Find<Over>("Finish").Home();
        Host.Frame();
        Assert.Equal("Home", Host.scene);
    }

    [Fact]
    public void RateAndShare()
    {
        Host.Load("Home");
        Host.Frame();
        ShareApp share = Object.FindObjectOfType<ShareApp>();
        share.shareText();
        // The current activity records each method called with its arguments, so the share must
        // end in startActivity with a SEND intent whose text contains the app identifier.
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        var (method, args) = activity.calls.Last();
        Assert.Equal("startActivity", method);
        var intent = (AndroidJavaObject)args[0];
        Assert.Contains(intent.calls, c => c.method == "setAction" && (string)c.args[0] == "android.intent.action.SEND");
        Assert.Contains(intent.calls, c => c.method == "putExtra" && (string)c.args[0] == "android.intent.extra.TEXT" && ((string)c.args[1]).Contains(Application.identifier));
        // Escape2.no is set to 1 first, so its drop to 0 is seen after the rate canvas closes.
        Escape2.no = 1;
        share.Rate();
        Assert.Equal(1, PlayerPrefs.GetInt("feedback"));
        Assert.Contains(Application.identifier, Application.openedURLs.Last());
        Host.Run(3.1f);
        Assert.False(Find<Canvas>("RateCanvas").enabled);
        Assert.Equal(0, Escape2.no);

        Host.Load("Level13");
        Host.Frame();
        Over first = Over.me;
        int opened = Application.openedURLs.Count;
        // Rating from inside a level opens one more URL and reloads the scene, so Over.me changes.
        Object.FindObjectOfType<Rate>().rate();
        Host.Run(0.04f);
        Assert.Equal(opened + 1, Application.openedURLs.Count);
        Assert.NotSame(first, Over.me);
    }

    [Fact]
    public void Sound()
    {
        Host.Load("Home");
        Host.Frame();
        SoundManager button = Object.FindObjectOfType<SoundManager>();
        Image image = button.GetComponent<Image>();
        Sprite on = image.sprite;
        // Flipping once mutes: the Sound preference becomes 1 and SoundManager.no 0, the
        // background music is disabled, the off sprite shows and the tap sound plays. Flipping
        // again restores the preference, the music and the sprite.
        button.FlipSound();
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("Sound"), SoundManager.no));
        Assert.False(Find<AudioSource>("BG").enabled);
        Assert.Same(button.off, image.sprite);
        Assert.True(Find<AudioSource>("Tap").isPlaying);
        button.FlipSound();
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("Sound"), SoundManager.no));
        Assert.True(Find<AudioSource>("BG").enabled);
        Assert.Same(on, image.sprite);
        PlayerPrefs.SetInt("Sound", 1);
        // With Sound saved as 1, a reloaded Home starts with SoundManager.no at 0.
        Host.Load("Home");
        Host.Frame();
        Assert.Equal(0, SoundManager.no);

        PlayerPrefs.SetInt("Sound", 0);
        StartLevel("Level13", 0.5f);
        AudioSource train = Find<AudioSource>("Train");
        // With the lever at 0.5 the train sound plays at volume 0.3, and pausing silences it.
        Assert.Equal(0.3f, train.volume, 3);
        GameState.Pause();
        Host.Frame();
        Assert.Equal(0, train.volume);
        User.vertical = 0.8f;
        // After 13 s at vertical 0.8, every Cheer must have the Cheer trigger set and be playing
        // its sound.
        Host.Run(13);
        Assert.All(Object.FindObjectsOfType<Cheer>(), c => Assert.True(c.GetComponent<Animator>().triggers.Contains("Cheer") && c.As.isPlaying));
    }

    [Fact]
    public void Cameras()
    {
        StartLevel("Level13");
        // The Rotate and FastTurn zones are placed on waypoints 8 and 10 so the train meets them
        // early.
        MoveTo("Rotate", 8);
        MoveTo("FastTurn", 10);
        ChangeCamera change = Object.FindObjectOfType<ChangeCamera>();
        CameraRotation rotation = change.camRot;
        // The one camera enabled and tagged MainCamera; -1 when that is not so.
        int Main() => change.Cameras.Count(c => c.enabled) == 1 && change.Cameras.Count(c => c.tag == "MainCamera") == 1
            ? System.Array.FindIndex(change.Cameras, c => c.enabled && c.tag == "MainCamera") : -1;
        // Two Change calls from the start make camera 2 the single main camera.
        change.Change();
        change.Change();
        Assert.Equal(2, Main());
        // SetIndex(1) turns the pivot 1 degree in the next frame, checked to two decimals.
        rotation.SetIndex(1);
        float turned = rotation.pivot.eulerAngles.y;
        Host.Frame();
        Assert.Equal(turned + 1, rotation.pivot.eulerAngles.y, 2);
        // One more Change hides the rotation rig, and the next makes camera 1 main again.
        change.Change();
        Assert.False(rotation.gameObject.activeSelf);
        change.Change();
        Assert.Equal(1, Main());
        // The player's Rotate trigger fires within 10 s and switches to camera 0; 5 s later camera
        // 1 is main again.
        Assert.True(Host.RunUntil(() => Find<Animator>("Player").triggers.Contains("Rotate"), 10));
        Assert.Equal(0, Main());
        Host.Run(5);
        Assert.Equal(1, Main());
        AutoCam cam = Object.FindObjectOfType<AutoCam>();
        // By then the follow camera turns at 3 and rolls at 0.3, and it stays within 4 units of
        // the engine.
        Assert.Equal((3f, 0.3f), (cam.m_TurnSpeed, cam.m_RollSpeed));
        Assert.True(Vector3.Distance(cam.transform.position, Engine.transform.position) < 4);
    }

    [Fact]
    public void Tutorials()
    {
        Host.Load("Level11");
        Host.Run(3.1f);
        // Level 11 pauses on a PushUp prompt after its opening pause; pushing the lever resumes
        // play within a frame, removes the prompt and sets the lever back to 0.
        Assert.True(GameState.isPaused() && GameObject.Find("PushUp") != null);
        Lever.value = 1;
        Host.Frame();
        Assert.True(GameState.isPlaying() && GameObject.Find("PushUp") == null && Lever.value == 0);
        Lever.value = 1;
        // With the lever pushed again, a PullDown prompt appears within 10 s and the game is
        // paused 0.5 s later; pulling the lever down resumes it.
        Assert.True(Host.RunUntil(() => GameObject.Find("PullDown") != null, 10));
        Host.Run(0.5f);
        Assert.True(GameState.isPaused());
        Lever.value = 0;
        Host.Frame();
        Assert.True(GameState.isPlaying());

        Host.Load("Level12");
        Host.Run(3.1f);
        // Level 12 waits on a Switch prompt; moving the switch to -1 resumes play and sets the
        // switch back to 0.
        Assert.True(GameState.isPaused() && GameObject.Find("Switch") != null);
        Switch.value = -1;
        Host.Frame();
        Assert.True(GameState.isPlaying() && Switch.value == 0);
        ShowMessage message = Object.FindObjectOfType<ShowMessage>();
        // Renew shows the message for between 1.9 s and 2.1 s.
        message.Renew();
        Host.Run(1.9f);
        Assert.True(message.message.activeSelf);
        Host.Run(0.2f);
        Assert.False(message.message.activeSelf);
    }

    [Fact]
    public void TrackMaker()
    {
        Host.Load("TrackMaker");
        Host.Frame();
        TrackMaker maker = Object.FindObjectOfType<TrackMaker>();
        Transform main = maker.wayPoints.transform, branch = maker.wayPoints2.transform;
        // With speed 100 and horizontal 5, the main path still has one waypoint after 1 s; after
        // Escape, 3 s more gives 5 to 7.
        maker.speed.value = 100;
        maker.horizontal.value = 5;
        Host.Run(1);
        Assert.Equal(1, main.childCount);
        Host.Press(KeyCode.Escape);
        Host.Run(3);
        int points = main.childCount;
        Assert.InRange(points, 5, 7);
        // The three line renderers each hold one position per main waypoint.
        Assert.Equal(new[] { points, points, points }, new[] { maker.line, maker.rLine, maker.dLine }.Select(l => l.positionCount));
        // CreatePillor adds a pillar whose first line ends on the ground (y 0) under the pillar's
        // child 2, and adds one main waypoint.
        maker.CreatePillor();
        Transform pillar = maker.pillorSet.GetChild(0);
        Vector3 foot = pillar.GetChild(0).GetComponent<LineRenderer>().GetPosition(2);
        Assert.Equal((pillar.GetChild(2).position.x, 0f), (foot.x, foot.y));
        Assert.Equal(points + 1, main.childCount);
        // After A and 2 s, the branch has more than one waypoint; a pillar made then goes under
        // pillorSet2 and adds a branch waypoint.
        Host.Press(KeyCode.A);
        Host.Run(2);
        Vector3 fork = branch.GetChild(0).position;
        int laid = branch.childCount;
        Assert.True(laid > 1);
        maker.CreatePillor();
        Assert.Equal((1, laid + 1), (maker.pillorSet2.childCount, branch.childCount));
        // Undo drops the last branch waypoint, trims line2 to match and moves the maker onto the
        // waypoint that is now last.
        maker.Undo();
        Host.Frame();
        Assert.Equal((laid, laid), (branch.childCount, maker.line2.positionCount));
        Assert.True(Vector3.Distance(branch.GetChild(laid - 1).position, maker.transform.position) < 1e-4f);
        // B puts the maker back at the fork, the branch's first waypoint.
        Host.Press(KeyCode.B);
        Host.Frame();
        Assert.True(Vector3.Distance(fork, maker.transform.position) < 1e-4f);
        Host.Run(1);
        int before = main.childCount;
        // After 1 s on the main path, Undo removes one main waypoint and puts the maker on the new
        // last one; Escape then turns the go toggle off.
        maker.Undo();
        Host.Frame();
        Assert.Equal(before - 1, main.childCount);
        Assert.True(Vector3.Distance(main.GetChild(before - 2).position, maker.transform.position) < 1e-4f);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.False(maker.go.isOn);
    }

    [Fact]
    public void Effects()
    {
        Host.Load("Home");
        GameObject fireworks = GameObject.Find("Fireworks");
        Transform windmill = GameObject.Find("Windmill").transform, camera = GameObject.Find("DemoCamera").transform, city = GameObject.Find("City").transform;
        Vector3 sky = fireworks.transform.position, view = camera.position;
        Host.Run(0.9f);
        // Sparks exist at 0.9 s and are gone by 1.1 s.
        Assert.NotNull(GameObject.Find("Sparks"));
        Host.Run(0.2f);
        Assert.Null(GameObject.Find("Sparks"));
        // By 1.1 s the windmill's yaw reads 99 degrees, to the nearest degree.
        Assert.Equal(99, windmill.eulerAngles.y, 0);
        // The demo camera has moved more than 1 unit yet kept its distance to City, so it circles
        // the city; the fireworks have moved 33 units.
        Assert.True(Vector3.Distance(view, camera.position) > 1);
        Assert.Equal(Vector3.Distance(view, city.position), Vector3.Distance(camera.position, city.position), 2);
        Assert.Equal(33, Vector3.Distance(sky, fireworks.transform.position), 0);
        Host.Run(1.3f);
        // The fireworks are still active at 2.4 s, and by 3.1 s they are hidden with their
        // translate script disabled.
        Assert.True(fireworks.activeSelf);
        Host.Run(0.7f);
        Assert.False(fireworks.activeSelf || fireworks.GetComponent<CFX_Demo_Translate>().enabled);
    }
}
