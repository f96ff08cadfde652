/*
 * Builds small view and scene setups and checks them through active flags, canvas alphas, the
 * active scene name, text and console output, with events recorded in log; fixed time steps make
 * delays land on known frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ViewTests : Scene
{
    [Fact]
    public void View_stack_selects_one_child_and_wraps_next_and_previous()
    {
        var go = Go(null, "stack");
        var views = new[] { "a", "b", "c" }.Select(n => Go(go.transform, n)).ToArray();
        var onViewChange = new GameObjectEvent();
        onViewChange.AddListener(view => log.Add(view?.name ?? "none"));
        var stack = With<ViewStack>(go, ("onViewChange", onViewChange));
        go.SetActive(true);
        stack.Select(views[2]);
        // From the last child next wraps to the first, and previous wraps back to the last.
        stack.SelectNext();
        Assert.Equal(new[] { true, false, false }, views.Select(v => v.activeSelf));
        stack.SelectPrevious();
        // SelectNone reports a null view, which the listener logs as "none".
        stack.SelectNone();
        Assert.DoesNotContain(views, v => v.activeSelf);
        Assert.Equal(new[] { "c", "a", "c", "none" }, log);
    }

    [Fact]
    public void Alpha_view_stack_shows_one_view_and_tells_its_listeners()
    {
        var stack = Add<AlphaViewStack>();
        var a = With<CanvasGroup>(Go(stack, "a"));
        var b = With<CanvasGroup>(Go(stack, "b"));
        Add<AlphaViewStackListener>(null, ("view", b.transform), ("alphaViewStack", stack), ("onView", On("b shown")), ("onNotView", On("b hidden")));
        stack.Select(b.transform);
        Assert.Equal((0f, 1f), (a.alpha, b.alpha));
        stack.Select(a.transform);
        stack.SelectNone();
        Assert.Equal((0f, 0f), (a.alpha, b.alpha));
        // The listener reports hidden on every selection other than b, even when b is already
        // hidden.
        Assert.Equal(new[] { "b shown", "b hidden", "b hidden" }, log);
    }

    [Fact]
    public void Scene_loader_waits_its_delay_and_holds_activation_until_asked()
    {
        var loader = Add<SceneLoader>(null, ("executeAtStart", true), ("delay", 0.1f), ("activation", true), ("sceneName", "menu"),
            ("onStartLoad", On("start")), ("onProgress", On<FloatEvent, float>("progress")), ("onSceneLoaded", On("loaded")));
        // 0.05 s is under the 0.1 s delay, so nothing has started.
        Frames(1, 0.05f);
        Assert.Empty(log);
        Frames(10, 0.05f);
        // Loading finished but activation is held, so the old scene stays active.
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        Assert.Equal(("start", "loaded"), (log.First(), log.Last()));
        Assert.Contains(log, l => l.StartsWith("progress"));
        loader.ActivateScene();
        Frames(2);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        // The loader went with the replaced scene; Unity's equality treats the destroyed object as
        // null.
        Assert.True(loader == null);
        Add<SceneLoader>(null, ("delay", 0.5f), ("activation", true)).LoadAsync("next");
        // A full second passes with no ActivateScene call, so "menu" stays active.
        Frames(20, 0.05f);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Dont_destroy_on_load_survives_a_scene_load()
    {
        var kept = Add<DontDestroyOnLoad>();
        var other = Add<Text>();
        SceneManager.LoadSceneAsync("next");
        Frames(5);
        // Only the marked object outlives the load; the other compares equal to null once
        // destroyed.
        Assert.True(kept != null && other == null);
    }

    [Fact]
    public void Text_incrementer_types_char_by_char_keeping_tags_whole_and_colouring_the_newest()
    {
        var typer = Add<TextIncrementer>(null, ("executeAtStart", true), ("charTime", 0.1f), ("textContent", "a<b>cd</b>"),
            ("lastCharColor", new Color(1, 0, 0)), ("onEndIncrement", On("end")));
        var text = typer.GetComponent<Text>();
        Frames(1, 0.1f);
        // Each 0.1 s frame reveals one character, wrapping the newest in the colour tag.
        Assert.Equal("<color=#FF0000>a</color>", text.text);
        Frames(2, 0.1f);
        // Three frames reveal a, c and d: the <b> tag arrives whole without using a frame, and the
        // colour tag sits inside it.
        Assert.Equal("a<b>c<color=#FF0000>d</color></b>", text.text);
        Frames(5, 0.1f);
        // The finished text carries a trailing space, and the end event fires once.
        Assert.Equal(("a<b>cd</b> ", "end"), (text.text, log.Single()));
    }

    [Fact]
    public void Formatted_text_shows_an_int_in_its_format()
    {
        Add<DisplayFormattedText>(null, ("format", "x{0}")).intDisplay = 3;
        Assert.Equal("x3", Object.FindObjectOfType<Text>().text);
    }

    [Fact]
    public void Debug_text_logs_with_its_object()
    {
        var debug = Add<DebugText>();
        debug.DebugString("hello");
        debug.DebugInt(4);
        // "DebugText" is the name Add gives the object, and carriage returns are dropped so either
        // line ending passes.
        Assert.Equal("hello (DebugText)\n4 (DebugText)\n", output.ToString().Replace("\r", ""));
    }
}
