/*
 * Checks the move queue, its list views and the player that walks it. Player lays colliders at
 * height 0 as floor tiles and stands a Player-tagged collider at 0, 1, 0. Walk queues directions,
 * starts processing and runs 20 frames of 0.05 s. Player events append step fractions, end, fall,
 * explode and teleport to the log that the assertions compare.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoveTests : Scene
{
    /// <summary>
    /// xUnit builds a new instance of the test class for each test, so each test gets its own queue
    /// asset.
    /// </summary>
    readonly ProcessDirection moves = Asset<ProcessDirection>();

    ProcessPlayer Player(params (int x, int z)[] tiles)
    {
        // Each tile is a collider at height 0, one unit below the player.
        foreach (var (x, z) in tiles) Add<Collider>().transform.position = new Vector3(x, 0, z);
        var player = Add<ProcessPlayer>(null, ("processDirection", moves), ("stepTime", 0.1f), ("onStep", On<FloatEvent, float>("step")),
            ("onEndProcess", On("end")), ("onPlayerFall", On("fall")), ("onPlayerExplode", On("explode")), ("onPlayerTeleport", On("teleport")));
        player.gameObject.AddComponent<Collider>();
        player.tag = "Player";
        player.transform.position = new Vector3(0, 1, 0);
        return player;
    }

    void Walk(ProcessPlayer player, params Direction[] directions)
    {
        // The queue is cleared first so that earlier walks in the same test add no moves.
        moves.Clear();
        foreach (var d in directions) moves.AddDirection((int)d);
        player.Process();
        // Twenty frames of 0.05 s make one second, and the assertion fails if processing is still
        // running after it.
        Frames(20, 0.05f);
        Assert.False(moves.IsProcessing);
    }

    [Fact]
    public void Move_list_displayer_clears_the_queue_when_the_scene_starts()
    {
        moves.AddDirection(1);
        moves.IsProcessing = true;
        // The queue holds a move and claims to be processing, and starting the scene with a
        // displayer must reset both.
        Add<ProcessDirectionDisplayer>(null, ("item", moves));
        Frames();
        Assert.Equal((0, false), (moves.Count, moves.IsProcessing));
    }

    [Fact]
    public void Move_list_shows_runs_of_equal_moves_as_one_arrow_in_its_container()
    {
        var prefab = Host.Prefab("arrow");
        var count = With<Text>(Go(null, "count"));
        count.transform.SetParent(prefab.transform);
        With<DirectionItem>(prefab, ("count", count), ("arrow", prefab.transform));
        var displayer = Add<ProcessDirectionDisplayer>(null, ("item", moves));
        var scroll = Add<ScrollRect>(displayer, ("verticalNormalizedPosition", 1f));
        var container = Go(scroll, "content", true);
        container.SetActive(true);
        var list = Add<DisplayProcessDirection>(displayer, ("container", container.transform), ("directionPrefab", prefab), ("myScrollRect", scroll));
        Frames();
        foreach (var d in new[] { 1, 2, 2 }) moves.AddDirection(d);
        Frames();
        var arrows = Enumerable.Range(0, container.transform.childCount).Select(container.transform.GetChild);
        // Moves 1, 2, 2 collapse into two arrows: one with count 1 rotated 180 degrees, and one
        // with count 2 rotated 270.
        Assert.Equal(new[] { "1 180", "2 270" }, arrows.Select(a => a.Find("count").GetComponent<Text>().text + " " + Math.Round(a.eulerAngles.z)));
        // Arrows go into the container, not under the list view, and the scroll is moved from 1 to
        // 0.
        Assert.Equal((0, 0f), (list.transform.childCount, scroll.verticalNormalizedPosition));
    }

    [Fact]
    public void Play_button_knows_whether_moves_are_queued()
    {
        Add<HasProcessDirection>(Add<ProcessDirectionDisplayer>(null, ("item", moves)), ("onHasDirection", On<IntEvent, int>("moves")), ("onNotHasDirection", On("none")));
        moves.AddDirection(0);
        moves.AddDirection(3);
        moves.Clear();
        // Adding the view logs none for the empty queue. Each added move logs the new count, and
        // clearing logs none again.
        Assert.Equal(new[] { "none", "moves 1", "moves 2", "none" }, log);
    }

    [Fact]
    public void Player_walks_the_queued_moves_one_unit_each()
    {
        var player = Player((0, 0), (0, 1), (1, 1));
        Walk(player, Direction.forward, Direction.right);
        // Starting from 0, 1, 0, moving forward then right ends at 1, 1, 1. Step reports the
        // fraction done: 1 of 2 = 0.5, then 1.
        Assert.Equal(new Vector3(1, 1, 1), player.transform.position);
        Assert.Equal(new[] { "step 0.5", "step 1", "end" }, log);
    }

    [Fact]
    public void Player_explodes_on_a_wall_and_falls_off_the_path()
    {
        var player = Player((0, 0));
        // A collider at 1, 1, 0 stands at player height to the right and acts as a wall.
        Add<Collider>().transform.position = new Vector3(1, 1, 0);
        Walk(player, Direction.right, Direction.back);
        // Moving right into the wall logs explode and the player stays put, and the queued back
        // move is not walked.
        Assert.Equal(new Vector3(0, 1, 0), player.transform.position);
        Walk(player, Direction.back, Direction.back);
        // Stepping back leaves the only tile. After step 0.5 the player falls, and the second back
        // move is not walked.
        Assert.Equal(new Vector3(0, 1, -1), player.transform.position);
        Assert.Equal(new[] { "explode", "step 0.5", "fall" }, log);
    }

    [Fact]
    public void Listener_relays_the_player_events()
    {
        var player = Player((0, 0), (0, 1));
        var listener = Add<ProcessListener>(null, ("onProcessStart", On("relayed start")), ("onStep", On<FloatEvent, float>("relayed step")),
            ("onEndProcess", On("relayed end")), ("onPlayerTeleport", On("relayed teleport")));
        // A frame lets the listener hook up to the player before the walk.
        Frames();
        Walk(player, Direction.forward);
        listener.gameObject.SetActive(false);
        player.Teleport(player.transform);
        listener.gameObject.SetActive(true);
        player.Teleport(player.transform);
        // The start event comes only from the listener. While the listener is inactive its relay
        // is not logged, so the first teleport logs once and the second logs twice.
        Assert.Equal(new[] { "relayed start", "step 1", "relayed step 1", "end", "relayed end", "teleport", "teleport", "relayed teleport" }, log);
    }

    [Fact]
    public void Teleporter_moves_the_player_and_tints_its_children()
    {
        var player = Player();
        var target = Go(null, "target").transform;
        target.position = new Vector3(5, 1, 5);
        var teleporter = Add<Teleporter>(null, ("color", new Color(1, 0, 0)), ("target", target));
        var glow = Add<Renderer>(teleporter);
        // The glow starts blue with alpha 0.5. After the teleport its tint takes the red color and
        // keeps alpha 0.5.
        glow.sharedMaterial.SetColor("_TintColor", new Color(0, 0, 1, 0.5f));
        Frames();
        teleporter.Teleport();
        Assert.Equal(target.position, player.transform.position);
        Assert.Equal(new Color(1, 0, 0, 0.5f), glow.material.GetColor("_TintColor"));
        Assert.Equal(new[] { "teleport" }, log);
    }

    [Fact]
    public void Camera_turns_to_the_target_while_the_player_is_in_the_trigger()
    {
        var player = Player((0, 0), (0, 1), (0, 2));
        var camera = Go(null, "camera").transform;
        camera.position = new Vector3(0, 5, -5);
        var target = Go(null, "target").transform;
        target.position = new Vector3(10, 5, -5);
        // High turn speeds let the camera finish each turn within the walk's frames.
        var zone = Add<ProcessCamera>(null, ("camera", camera), ("target", target), ("playerSpeed", 100f), ("baseSpeed", 100f));
        zone.transform.position = new Vector3(0, 1, 2);
        zone.gameObject.AddComponent<Collider>().isTrigger = true;
        // Compares the camera's forward direction with the direction to a point, within 0.01.
        bool LooksAt(Vector3 point) => Vector3.Distance(camera.rotation * Vector3.forward, (point - camera.position).normalized) < 0.01f;
        Frames();
        Assert.True(LooksAt(zone.transform.position));
        // Two forward steps bring the player to 0, 1, 2, inside the trigger, and the camera turns
        // to face the target. One step back leaves the trigger, and the camera turns back to the
        // zone.
        Walk(player, Direction.forward, Direction.forward);
        Assert.True(LooksAt(target.position));
        Walk(player, Direction.back);
        Assert.True(LooksAt(zone.transform.position));
    }
}
