/*
 * Checks small scene behaviours. Each test builds objects and components through the Scene
 * helpers, setting named field values, then runs simulated frames of a chosen length with Frames.
 * It asserts on transforms, meshes, materials, the shared event log or captured output. Button and
 * mouse input goes through Host, and each expected value follows from the fields set just above it
 * in the same test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class EffectTests : Scene
{
    [Fact]
    public void Water_waves_move_the_raised_vertices_and_the_collider_follows()
    {
        // The shared mesh has one vertex at height 0 and one raised vertex at height 1. The shared
        // copy must keep its height, so the waves are expected to write to a per-object mesh.
        var shared = new Mesh { vertices = new[] { new Vector3(0, 0, 0), new Vector3(0.3f, 1, 0.7f) } };
        var go = Go(null, "water");
        With<MeshFilter>(go, ("sharedMesh", shared));
        var collider = With<MeshCollider>(go);
        var water = With<DynamicWater>(go);
        water.scale = 1;
        water.speed = new Vector2(1, 1);
        water.allowCollision = true;
        go.SetActive(true);
        // Ten samples are taken, one per 0.1 s frame. At least two distinct heights prove the
        // surface changes over time.
        var heights = Enumerable.Range(0, 10).Select(i => { Frames(1, 0.1f); return go.GetComponent<MeshFilter>().mesh.vertices; }).ToList();
        Assert.All(heights, v => Assert.Equal(0, v[0].y));
        // Every sampled height of the raised vertex lies between 0 and 0.05 although its shared
        // height is 1. The vertex at height 0 never moves.
        Assert.All(heights, v => Assert.InRange(v[1].y, 0f, 0.05f));
        Assert.True(heights.Select(v => v[1].y).Distinct().Count() > 1);
        Assert.Equal(1, shared.vertices[1].y);
        // With allowCollision set, the collider is expected to use the very mesh instance the
        // filter now holds.
        Assert.Same(go.GetComponent<MeshFilter>().mesh, collider.sharedMesh);
    }

    [Fact]
    public void Power_line_jitters_between_pinned_ends_only_when_rising()
    {
        var start = Go(null, "start").transform;
        var end = Go(null, "end").transform;
        end.position = new Vector3(0, 10, 0);
        // A positionPerUnit of 2 over a 10-unit span gives 2 × 10 = 20 points, indexes 0 to 19,
        // with both ends pinned to the two transforms.
        var line = Add<PowerLineRender>(null, ("positionPerUnit", 2f), ("height", 1f), ("startPoint", start), ("endPoint", end)).GetComponent<LineRenderer>();
        Frames();
        Assert.Equal(20, line.positionCount);
        Assert.Equal((start.position, end.position), (line.GetPosition(0), line.GetPosition(19)));
        // Inner point i lies on the straight line at i × 10 / 19, plus a jitter within half of
        // height 1. For i = 1 that means y within 0.53 ± 0.5.
        Assert.All(Enumerable.Range(1, 18), i => Assert.InRange(line.GetPosition(i).y - i * 10 / 19f, -0.5f, 0.5f));
        // Moving the end below the start makes the line descend, and the renderer is then expected
        // to hold no points.
        end.position = new Vector3(0, -10, 0);
        Frames();
        Assert.Equal(0, line.positionCount);
    }

    [Fact]
    public void Offset_scaler_scrolls_the_shared_texture_on_moving_axes()
    {
        var scaler = Add<OffsetScaler>();
        // Only the X speed is set, at 0.5 per second. Four 1-second frames give 0.5 × 4 = 2 on X,
        // while the unset Y axis keeps its 0.3.
        scaler.speedX(0.5f);
        // The offset is read from the shared material, so the scroll is expected on sharedMaterial
        // rather than on a per-renderer copy.
        var material = scaler.gameObject.AddComponent<Renderer>().sharedMaterial;
        material.mainTextureOffset = new Vector2(0, 0.3f);
        Frames(4, 1);
        Assert.Equal(new Vector2(2, 0.3f), material.mainTextureOffset);
    }

    [Fact]
    public void Rotator_sets_one_axis_and_keeps_the_others()
    {
        var rotator = Add<Rotator>();
        rotator.RotationY(90);
        rotator.RotationX(30);
        var angles = rotator.transform.eulerAngles;
        // Euler angles come back as floats, so each one is rounded before comparing. Setting X
        // after Y must not reset the Y of 90.
        Assert.Equal((30, 90, 0), ((int)System.Math.Round(angles.x), (int)System.Math.Round(angles.y), (int)System.Math.Round(angles.z)));
    }

    [Fact]
    public void Position_clamper_keeps_its_target_in_its_box()
    {
        var target = Go(null, "target").transform;
        var clamper = Go(null, "box");
        clamper.transform.position = new Vector3(10, 0, 0);
        With<PositionClamper>(clamper, ("target", target));
        clamper.SetActive(true);
        target.position = new Vector3(5, 0.5f, -3);
        Frames();
        // The box sits at 10, 0, 0, and the target at 5, 0.5, -3 ends at 9, 0.5, -1. So X and Z
        // are pulled to within 1 unit of the box while Y is left alone.
        Assert.Equal(new Vector3(9, 0.5f, -1), target.position);
    }

    [Fact]
    public void Parent_sets_ignores_null_unparents_and_pulls_up()
    {
        var a = Go(null, "a").transform;
        var b = Go(a, "b").transform;
        var parent = Add<Parent>();
        parent.SetParent = b;
        // Assigning null is expected to leave the earlier parent b in place.
        parent.SetParent = null;
        Assert.Same(b, parent.transform.parent);
        // b sits one level under a, and asking for five levels leaves the object under a rather
        // than at the root.
        parent.PullUpInHierarchie(5);
        Assert.Same(a, parent.transform.parent);
        parent.Unparent();
        Assert.Null(parent.transform.parent);
    }

    [Fact]
    public void Key_button_fires_down_once_and_pressed_while_held()
    {
        Add<KeyButtonTrigger>(null, ("button", "Jump"), ("onButtonDown", On("down")), ("onButtonPressed", On("held")));
        Host.Press("Jump");
        Frames(2);
        Host.Release("Jump");
        Frames();
        // Held over two frames, the button logs one down followed by two held, so held also fires
        // in the press frame. The release adds nothing.
        Assert.Equal(new[] { "down", "held", "held" }, log);
    }

    [Fact]
    public void Key_pressed_condition_is_valid_only_in_the_frame_of_the_press()
    {
        // The check is made once in the press frame and once in the frame after, using both the
        // parameterless overload of IsValid and the game-object overload.
        Condition condition = Add<KeyPressedCondition>(null, ("button", "Fire"));
        Host.Press("Fire");
        Frames();
        Assert.True(condition.IsValid());
        Frames();
        Assert.False(condition.IsValid(condition.gameObject));
    }

    [Fact]
    public void Click_debugger_logs_the_clicked_object_once()
    {
        var camera = Add<Camera>();
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        Add<Collider>().name = "box";
        Add<RaycastClickDebugger>();
        // The mouse is held over the box for two frames and then pressed at the screen corner. The
        // captured output must hold the box's line exactly once.
        Host.Mouse(new Vector3(960, 540, 0), true);
        Frames(2);
        Host.Mouse(new Vector3(0, 0, 0), true);
        Frames();
        Assert.Equal("box (box)\n", output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void Quit_button_quits()
    {
        // Quitting is checked through the Host flag rather than by ending the process.
        Add<ApplicationManager>().Quit();
        Assert.True(Host.Quitting);
    }

    [Fact]
    public void Open_url_button_opens_its_address()
    {
        // The address is expected to appear in the captured output.
        Add<OpenUrl>(null, ("url", "https://example.org")).Open();
        Assert.Contains("https://example.org", output.ToString());
    }

    [Fact]
    public void Destroy_button_destroys_its_object_at_the_frame_end()
    {
        var destroy = Add<Destroy>();
        destroy.DestroyGo();
        // Unity's overloaded == keeps reporting the component as alive until the end of the frame,
        // and as null after it.
        Assert.False(destroy == null);
        Frames();
        Assert.True(destroy == null);
    }

    [Fact]
    public void Random_sequence_fires_every_event_once_before_repeating()
    {
        var events = Enumerable.Range(0, 3).Select(i => On("event " + i)).ToArray();
        // executeAtStart fires one event in the first frame, and the five RandomNext calls then
        // bring the log to six entries.
        var trigger = Add<RandomEventTrigger>(null, ("executeAtStart", true), ("randomSequence", true), ("randomEvent", events));
        Frames();
        Assert.Single(log);
        for (int i = 0; i < 5; i++) trigger.RandomNext();
        // Each block of three entries must name all three events, so the order is reshuffled only
        // after every event has fired.
        Assert.Equal(3, log.Take(3).Distinct().Count());
        Assert.Equal(3, log.Skip(3).Distinct().Count());
    }
}
