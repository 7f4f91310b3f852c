// Shared ground for the tests: the example's scenes, and the saved settings and the scripts'
// statics put back to a new game's before each test. The stand-in's state is static, so tests
// run one at a time.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    static GameTest() => Scenes.Register();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        GameState.Init();
        Over.failed = false;
        Quit.no = 1;
        SavePoint.lvl = 0;
        MapManager.index = 1;
        MapManager.allow = false;
        LevelManager.CurruntLevel = 3;
        Rate.count = Rate.axel = 0;
        User.vertical = 0;
        Time.timeScale = 1;
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static Handle Lever => GameObject.Find("Vertical").transform.GetChild(2).GetComponent<Handle>();
    protected static Handle Switch => Find<Handle>("Horizontal");
    protected static Coaster Engine => Find<Coaster>("Engine");
    protected static Coaster[] Carts => new[] { "Engine", "Cart1", "Cart2" }.Select(Find<Coaster>).ToArray();

    /// <summary>Loads the level with the speed lever set and runs past its three paused seconds.</summary>
    protected static void StartLevel(string level, float lever = 1)
    {
        Host.Load(level);
        Lever.value = lever;
        Host.Run(3.1f);
    }

    protected static void MoveTo(string zone, int point) => GameObject.Find(zone).transform.position = Scenes.MainPoint(point);

    /// <summary>How many stars of a Rating show; -1 when the Rating itself is hidden.</summary>
    protected static int StarsShown(Transform rating) =>
        rating.gameObject.activeSelf ? Enumerable.Range(0, rating.childCount).Count(i => rating.GetChild(i).gameObject.activeSelf) : -1;
}
