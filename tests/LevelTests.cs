/*
 * Checks level progress views and scene loading. Each test builds a Progress asset with Levels,
 * where each argument is the fragment count of one level, attaches views under a ProgressDisplayer
 * and drives progress through its methods. A progress change makes the attached views emit their
 * events again, which is why the logs hold repeated entries. Scene tests run several frames so a
 * load can finish, then check the active scene and that the loader was destroyed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Scene
{
    [Fact]
    public void Level_menu_lists_one_entry_per_path_sprite_and_scrolls_to_the_current_row()
    {
        var progress = Levels(1, 1, 1, 1);
        // Order lists level ids in menu order, so entries must appear as level 1, 0, 2, 3.
        Host.Set(progress, "order", new[] { 1, 0, 2, 3 });
        progress.SetLevelCompleted(0);
        progress.SetLevelCompleted(1);
        // The entry prefab carries a level view and a child named path, whose Image sprite is
        // expected to be set for each level.
        var prefab = Host.Prefab("entry");
        With<DisplayProgressLevelUnlocked>(prefab);
        With<Image>(Go(null, "path")).transform.SetParent(prefab.transform);
        var displayer = Add<ProgressDisplayer>(null, ("item", progress));
        var scroll = Add<ScrollRect>(displayer);
        var go = Go(scroll, "menu", true);
        ((RectTransform)go.transform).sizeDelta = new Vector2(100, 400);
        With<GridLayoutGroup>(go);
        var menu = With<DisplayProgressLevelMenu>(go, ("prefab", prefab), ("displayer", displayer));
        go.SetActive(true);
        Frames();
        // After the first frame, with levels 0 and 1 completed, the scroll rect is expected at 0.
        Assert.Equal(0f, scroll.verticalNormalizedPosition);
        progress.SetLevelCompleted(2);
        Frames();
        var entries = Enumerable.Range(0, menu.transform.childCount).Select(menu.transform.GetChild).ToList();
        Assert.Equal(new[] { "lvl 1", "lvl 0", "lvl 2", "lvl 3" }, entries.Select(e => e.name));
        // Each entry is named after its level id, and its path image gets the sprite for that id,
        // both following menu order.
        Assert.Equal(new[] { "path1", "path0", "path2", "path3" }, entries.Select(e => e.Find("path").GetComponent<Image>().sprite.name));
    }

    [Fact]
    public void Level_entry_shows_locked_unlocked_frontier_and_percent_then_loads_its_scene()
    {
        var progress = Levels(1, 2);
        var displayer = Add<ProgressDisplayer>(Add<SceneLoader>(), ("item", progress));
        Add<DisplayProgressLevelUnlocked>(displayer, ("onLevelUnlocked", On("first unlocked")), ("onLastLevelUnlocked", On("first frontier")));
        var entry = Add<DisplayProgressLevelUnlocked>(displayer, ("id", 1), ("onLevelUnlocked", On("unlocked")), ("onLevelNotUnlocked", On("locked")),
            ("onLastLevelUnlocked", On("frontier")), ("onPercentChange", On<FloatEvent, float>("percent")));
        progress.SetFragments(1, new[] { true, false });
        progress.SetLevelCompleted(0);
        // Leaving out the first view: adding the id-1 entry logs locked and percent 0, and earning
        // one of two fragments logs locked and 0.5. Completing level 0 then unlocks level 1 and
        // makes it the frontier. The first view logs unlocked and frontier both at creation and
        // after the fragment change, but only unlocked once level 0 is completed.
        Assert.Equal(new[] { "locked", "percent 0", "locked", "percent 0.5", "unlocked", "frontier", "percent 0.5" }, log.Where(l => !l.StartsWith("first")));
        Assert.Equal(new[] { "first unlocked", "first frontier", "first unlocked", "first frontier", "first unlocked" }, log.Where(l => l.StartsWith("first")));
        // Loading the entry's scene takes several frames, and the entry is destroyed along with
        // the old scene.
        entry.LoadLevel();
        Frames(5);
        Assert.Equal("lvl 1", SceneManager.GetActiveScene().name);
        Assert.True(entry == null);
    }

    [Fact]
    public void Unlocked_text_shows_the_last_unlocked_level_over_the_count()
    {
        var progress = Levels(1, 1, 1);
        var text = Add<DisplayProgresLevelUnlockedText>(Add<ProgressDisplayer>(null, ("item", progress))).GetComponent<Text>();
        progress.SetLevelCompleted(0);
        // Completing level 0 of three shows 2/3, which is the last unlocked level counted from one
        // over the level count.
        Assert.Equal("2/3", text.text);
    }

    [Fact]
    public void Fragment_percent_counts_earned_fragments_and_a_level_without_any_is_full()
    {
        var progress = Levels(4, 0);
        var displayer = Add<ProgressDisplayer>(null, ("item", progress));
        Add<DisplayProgressLevelFragmentPercent>(displayer, ("idLevel", 0), ("onPercentChange", On<FloatEvent, float>("level 0")));
        Add<DisplayProgressLevelFragmentPercent>(displayer, ("idLevel", 1), ("onPercentChange", On<FloatEvent, float>("level 1")));
        progress.SetFragments(0, new[] { false, true });
        // Level 0 starts at 0 and reaches 1 of 4 = 0.25 once one fragment is earned. Level 1 has
        // no fragments and reports 1 each time.
        Assert.Equal(new[] { "level 0 0", "level 1 1", "level 0 0.25", "level 1 1" }, log);
    }

    ProgressLevelDisplayer Level(Progress progress) => Add<ProgressLevelDisplayer>(null, ("item", progress), ("id", 1));

    [Fact]
    public void Level_fragments_are_earned_locally_and_saved_on_completion()
    {
        var progress = Levels(1, 2);
        var level = Level(progress);
        var fragment = Add<DisplayProgressLevelFragment>(level, ("idFragment", 1), ("onFragmentEarned", On("earned")), ("onFragmentNotEarned", On("not earned")));
        var buttons = Add<DisplayProgressLevel>(level, ("onLevelCompleted", On("completed")));
        // The first frame logs not earned for fragment 1.
        Frames();
        fragment.SetFragmentEarned();
        // Earning inside the level view is local, so progress keeps the fragment unearned until
        // the level is completed.
        Assert.False(progress.IsFragmentEarned(1, 1));
        buttons.SetLevelCompleted();
        Assert.True(progress.IsCompleted(1) && progress.IsFragmentEarned(1, 1));
        // Completion writes the level as completed, with its second fragment earned.
        Assert.Contains("\"isCompleted\":true,\"fragment\":[false,true]", Saved("progress.txt"));
        // No earned entry appears before completion. Completing logs completed and then earned
        // twice.
        Assert.Equal(new[] { "not earned", "completed", "earned", "earned" }, log);
    }

    [Fact]
    public void Level_reset_drops_unsaved_fragments_and_tells_the_level_views()
    {
        var progress = Levels(1, 2);
        var level = Level(progress);
        var fragment = Add<DisplayProgressLevelFragment>(level, ("onFragmentReset", On("fragment reset")));
        var buttons = Add<DisplayProgressLevel>(level, ("onLevelReset", On("level reset")));
        Add<DisplayProgressLevelReset>(level, ("onLevelReset", On("reset view")));
        var shown = Go(null, "fragment object");
        Add<DisplayProgressLevelFragmentReset>(level, ("fragment", shown));
        Frames();
        fragment.SetFragmentEarned();
        // Resetting before completion drops the locally earned fragment, so the later completion
        // saves fragment 0 as not earned.
        buttons.ResetLevel();
        buttons.SetLevelCompleted();
        Assert.False(progress.IsFragmentEarned(1, 0));
        // The fragment reset view is expected to leave the fragment object active.
        Assert.True(shown.activeSelf);
        // Reset events arrive in the order the views were added. Completion logs nothing because
        // no completion handler is set here.
        Assert.Equal(new[] { "level reset", "reset view", "fragment reset" }, log);
    }

    [Fact]
    public void Level_scene_loader_reloads_the_active_scene_and_starts_once()
    {
        var loader = Add<ProgressLevelSceneLoader>(Level(Levels(1, 1)), ("onStartLoad", On("start")));
        // Two reload requests log start only once, and the active scene main is loaded again.
        loader.ReloadScene();
        loader.ReloadScene();
        Frames(5);
        Assert.Equal(new[] { "start" }, log);
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        Assert.True(loader == null);
    }
}
