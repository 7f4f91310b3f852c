// The rules the jobs rest on, related cases grouped.
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Checks level progress and star bookkeeping, stars from time left, the rate prompt schedule,
/// lever ranges at a crossing and a required section, and a train that reverses and wraps its
/// waypoints. Each case loads a scene or sets values through the GameTest helpers, then steps
/// frames before it asserts.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void LevelProgress()
    {
        // Calling Upgrade from level 1 after level 2 must keep the reachable level at 3 rather
        // than lowering it.
        LevelManager.CurruntLevel = 2;
        LevelManager.Upgrade();
        LevelManager.CurruntLevel = 1;
        LevelManager.Upgrade();
        Assert.Equal(3, LevelManager.reachableLevel());
        LevelManager.CurruntLevel = 2;
        // With a saved rate of 1, raising the rate to 3 adds 2 to Collection. Lowering it to 2
        // then leaves both the rate and Collection unchanged.
        LevelManager.SaveRate(1);
        LevelManager.SetRate(3);
        LevelManager.SetRate(2);
        Assert.Equal((3, 2), (LevelManager.GetRate(), PlayerPrefs.GetInt("Collection")));
        // Going from 3 to 4 adds only the difference of 1, so Collection becomes 3.
        LevelManager.SetRate(4);
        Assert.Equal((4, 3, 3), (LevelManager.GetRate(), PlayerPrefs.GetInt("Collection"), LevelManager.CollectedStars()));
        LevelManager.Next();
        Assert.Equal((1, 3), (MapManager.index, LevelManager.CurruntLevel));
        // Level 10 is the last level on a map, so Next moves to map 2 and restarts at level 1.
        LevelManager.CurruntLevel = 10;
        LevelManager.Next();
        Assert.Equal((2, 1), (MapManager.index, LevelManager.CurruntLevel));
        // Collection carries across maps: a gain of 1 here takes it from 3 to 4.
        LevelManager.SaveRate(1);
        LevelManager.SetRate(2);
        Assert.Equal(4, PlayerPrefs.GetInt("Collection"));
    }

    [Theory]
    [InlineData(0.81f, 3)]
    [InlineData(0.79f, 2)]
    [InlineData(0.41f, 2)]
    [InlineData(0.39f, 1)]
    public void StarsFromTimeLeft(float left, int stars)
    {
        Host.Load("Level13");
        Host.Frame();
        Timer timer = Object.FindObjectOfType<Timer>();
        // Time left is set as a fraction of available time. 0.81 gives 3 stars, 0.79 and 0.41 give
        // 2, and 0.39 gives 1, so the cutoffs lie between each pair.
        timer.time = timer.available * left;
        GameObject.Find("Finish").transform.position = Engine.transform.position;
        Host.Run(6.6f);
        // The saved level value is the star count plus one.
        Assert.Equal(stars + 1, PlayerPrefs.GetInt("Level13"));
        Assert.Equal(stars, StarsShown(GameObject.Find("Rating").transform));
    }

    [Fact]
    public void RatePromptWidensThenStops()
    {
        Host.Load("Level13");
        Rate rate = Object.FindObjectOfType<Rate>();
        List<string> prompts = rate.transform.GetChild(0).GetComponent<Animator>().triggers;
        var prompted = new List<int>();
        // A prompt is counted when a new Animator trigger appears. Prompts land on calls 3, 7 and
        // 12, so each gap is one call longer than the last.
        for (int call = 1; call <= 12; call++)
        {
            int before = prompts.Count;
            rate.Show();
            if (prompts.Count > before) prompted.Add(call);
        }
        Assert.Equal(new[] { 3, 7, 12 }, prompted);
        // After Never, six more calls add nothing to the three triggers already seen.
        rate.Never();
        for (int call = 1; call <= 6; call++) rate.Show();
        Assert.Equal(3, prompts.Count);
    }

    [Theory]
    [InlineData(0.1f, false)]
    [InlineData(0.3f, true)]
    [InlineData(-0.3f, true)]
    public void CrossingRange(float lever, bool switches)
    {
        Host.Load("Level13");
        MoveTo("Crossing", 7);
        Switch.value = lever;
        Lever.value = 1;
        Host.Run(7);
        // A lever of 0.1 leaves the switch unturned while 0.3 and -0.3 turn it. The test reads the
        // result as Engine.index below 3.
        Assert.Equal(switches, Engine.index < 3);
    }

    [Theory]
    [InlineData(0.5f, false)]
    [InlineData(1f, false)]
    [InlineData(0.45f, true)]
    public void RequiredRangeIsInclusive(float lever, bool fails)
    {
        StartLevel("Level13", lever);
        MoveTo("Required", 6);
        // The run stops at index 8 or on failure, capped at 12 seconds. Lever 0.45 fails while 0.5
        // and 1 pass.
        Host.RunUntil(() => Engine.index >= 8 || Over.failed, 12);
        Assert.Equal(fails, Over.failed);
    }

    [Fact]
    public void TrainRunsBackAndLoops()
    {
        StartLevel("Level13", 0);
        Host.Run(1);
        // A lever of 0 drives the train backwards, which shows as negative vertical input and an
        // index below 5.
        Assert.True(User.vertical < 0 && Engine.index < 5);
        Assert.True(Host.RunUntil(() => Engine.index > 90, 5));
        Transform main = GameObject.Find("WayPoints").transform;
        for (int i = 0; i < 3; i++)
            Carts[i].Setup(new SavePoint.SaveData { savedIndex = 95 - i, savedPosition = main.GetChild(94 - i).position, savedRotation = main.GetChild(94 - i).rotation });
        Lever.value = 1;
        // The index returning to 1, close to waypoint 0, shows the track wraps around.
        Assert.True(Host.RunUntil(() => Engine.index == 1, 6));
        Assert.True(Vector3.Distance(Engine.transform.position, main.GetChild(0).position) < 0.5f);
    }
}
