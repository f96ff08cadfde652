// The example: does the engine's part for one level scene. It makes the assets and objects with the
// scripts' own classes, sets their fields as a scene file does, runs frames on the engine stand-in
// and presses the buttons a player would. Saves go to Application.persistentDataPath.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

Host.Reset();
var user = ScriptableObject.CreateInstance<User>();
var progress = ScriptableObject.CreateInstance<Progress>();
Host.Set(progress, "order", new[] { 0, 1, 2 });
Host.Set(progress, "levels", new[] { new Level { fragment = new bool[2] }, new Level { fragment = new bool[1] }, new Level { fragment = new bool[3] } });
var moves = ScriptableObject.CreateInstance<ProcessDirection>();

// The arrow prefab of the move list.
var arrow = Host.Prefab("Arrow");
var count = new GameObject("Count").AddComponent<Text>();
count.transform.SetParent(arrow.transform);
var arrowItem = arrow.AddComponent<DirectionItem>();
Host.Set(arrowItem, "count", count);
Host.Set(arrowItem, "arrow", arrow.transform);

T Add<T>(Component parent, string name, params (string field, object value)[] fields) where T : Component
{
    var go = new GameObject(name);
    go.transform.SetParent(parent?.transform);
    var component = go.AddComponent<T>();
    foreach (var (field, value) in fields) Host.Set(component, field, value);
    return component;
}
UnityEvent Say(string text) { var e = new UnityEvent(); e.AddListener(() => Console.WriteLine("  " + text)); return e; }

ProcessPlayer player = null;
DisplayProgressLevelFragment fragment = null;
DisplayProgressLevel levelButtons = null;
DisplayUserLevelFragment pickup = null;
DisplayUserLevel userButtons = null;
RectTransform content = null;
Console.WriteLine("The scene loads (saves in " + Application.persistentDataPath + "):");
Host.Build(() =>
{
    var level = Add<ProgressLevelDisplayer>(null, "Level", ("item", progress), ("id", 0));
    fragment = Add<DisplayProgressLevelFragment>(level, "Fragment", ("idFragment", 0),
        ("onFragmentNotEarned", Say("fragment 1 of level 0: not earned")), ("onFragmentEarned", Say("fragment 1 of level 0: earned")));
    levelButtons = Add<DisplayProgressLevel>(level, "Level buttons", ("onLevelCompleted", Say("level 0 completed")));

    var onFragmentChange = new IntEvent();
    onFragmentChange.AddListener(n => Console.WriteLine("  fragments shown: " + n));
    var userLevel = Add<UserLevelDisplayer>(null, "User", ("item", user), ("onFragmentChange", onFragmentChange));
    pickup = Add<DisplayUserLevelFragment>(userLevel, "Pickup");
    userButtons = Add<DisplayUserLevel>(userLevel, "User buttons");

    var movesDisplayer = Add<ProcessDirectionDisplayer>(null, "Moves", ("item", moves));
    var scroll = Add<ScrollRect>(movesDisplayer, "Scroll view", ("verticalNormalizedPosition", 1f));
    content = (RectTransform)new GameObject("Content", typeof(RectTransform)).transform;
    content.SetParent(scroll.transform);
    Add<DisplayProcessDirection>(movesDisplayer, "Move list", ("container", content), ("directionPrefab", arrow), ("myScrollRect", scroll));
    var onHasDirection = new IntEvent();
    onHasDirection.AddListener(n => Console.WriteLine("  play button: " + n + " moves queued"));
    Add<HasProcessDirection>(movesDisplayer, "Play button", ("onHasDirection", onHasDirection), ("onNotHasDirection", Say("play button: no move queued")));

    foreach (var (x, z) in new[] { (0, 0), (0, 1), (0, 2), (1, 2) })
        Add<Collider>(null, "Tile " + x + "," + z).transform.position = new Vector3(x, 0, z);
    player = Add<ProcessPlayer>(null, "Player", ("processDirection", moves), ("stepTime", 0.25f));
    player.tag = "Player";
    player.gameObject.AddComponent<Collider>();
    player.transform.position = new Vector3(0, 1, 0);

    var onStep = new FloatEvent();
    onStep.AddListener(p => Console.WriteLine($"  step: {p:P0} of the moves, player at {player.transform.position}"));
    Add<ProcessListener>(null, "Listener", ("onStep", onStep), ("onProcessStart", Say("walk started")),
        ("onEndProcess", Say("walk ended")), ("onPlayerFall", Say("player fell")), ("onPlayerExplode", Say("player exploded")));
});

Host.Frame();

Console.WriteLine("The player queues forward, forward, right:");
moves.AddDirection((int)Direction.forward);
moves.AddDirection((int)Direction.forward);
moves.AddDirection((int)Direction.right);
Host.Frame();
string[] arrows = { "up", "left", "down", "right" };
Console.WriteLine("  move list: " + string.Join(", ", Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i)).Select(a =>
    arrows[Mathf.FloorToInt(a.eulerAngles.z / 90 + 0.5f) % 4] + " x" + a.Find("Count").GetComponent<Text>().text)));

Console.WriteLine("The player presses play:");
player.Process();
while (moves.IsProcessing) Host.Frame();

Console.WriteLine("The player picks up the fragment at the end of the path:");
fragment.SetFragmentEarned();
pickup.AddFragment(1);

Console.WriteLine("The level is completed:");
levelButtons.SetLevelCompleted();
userButtons.SetLevelCompleted();
Host.Frame();
Console.WriteLine("  user's fragments: " + user.Fragment + ", levels unlocked: " + progress.GetLastUnlockedLevelId() + "/" + progress.GetLevelsLenght()
    + $" ({progress.GetNormalizedProgression():P0})");
Console.WriteLine("  progress.txt: " + File.ReadAllText(Path.Combine(Application.persistentDataPath, "progress.txt")));
