// Starts the game in the example host and plays as a player would: the home screen, the map,
// world 1, the level select, level 1 with its tutorial to the finish, then a few track points in
// the track-laying scene.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

Scenes.Register();
Host.Load("Home");
Host.Run(0.2f);
Console.WriteLine("Splash hidden: " + (GameObject.Find("Splash") == null));
Object.FindObjectOfType<Home>().Load("Map");
Host.Run(0.1f);
Console.WriteLine("Stars collected: " + GameObject.Find("Stars").GetComponent<Text>().text);
Object.FindObjectsOfType<MapManager>().First(m => m.world == 1).Select();
Host.Run(0.1f);
Console.WriteLine("World " + MapManager.index + ", reachable level " + LevelManager.reachableLevel());
GameObject.Find("Level1").GetComponent<LevelManager>().LoadLevel();
Host.RunUntil(() => Host.scene != "SelectLevel", 2);

Handle lever = GameObject.Find("Vertical").transform.GetChild(2).GetComponent<Handle>();
Canvas complete = GameObject.Find("Complete").GetComponent<Canvas>();
string shown = null;
// The player pushes the speed lever to the top when the tutorial asks and holds it there while
// the train runs, but pulls it down when the tutorial asks.
Host.RunUntil(() =>
{
    string prompt = new[] { "PushUp", "PullDown" }.FirstOrDefault(p => GameObject.Find(p) != null);
    if (prompt != shown && prompt != null) Console.WriteLine("Tutorial asks: " + prompt);
    shown = prompt;
    lever.value = prompt == "PushUp" || (prompt == null && GameState.isPlaying()) ? 1 : 0;
    return complete.enabled || Over.failed;
}, 120);
Host.Run(3);
Transform rating = GameObject.Find("Rating").transform;
int stars = Enumerable.Range(0, rating.childCount).Count(i => rating.GetChild(i).gameObject.activeSelf);
Console.WriteLine(Over.failed ? "Level failed" : "Level complete: " + stars + " stars, rate " + LevelManager.GetRate()
    + ", level " + LevelManager.reachableLevel() + " now reachable, " + LevelManager.CollectedStars() + " stars collected");

Host.Load("TrackMaker");
TrackMaker maker = Object.FindObjectOfType<TrackMaker>();
maker.go.isOn = true;
maker.speed.value = 100;
maker.horizontal.value = 2;
Host.Run(4);
maker.CreatePillor();
Host.Run(2);
Console.WriteLine("Track laid: " + maker.wayPoints.transform.childCount + " points, " + maker.line.positionCount
    + " rail vertices, " + maker.pillorSet.childCount + " pillar");
