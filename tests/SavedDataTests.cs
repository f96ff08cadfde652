/*
 * Checks the saved assets User, Progress, ProcessDirection, Inventory and Localization. Each test
 * changes an asset through its methods or Host.Edit and counts OnValueChange calls in log. It
 * reads the save back either through a fresh asset's Load or through Saved. Lookups outside the
 * listed range are checked against the text collected in errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SavedDataTests : Scene
{
    [Fact]
    public void User_changes_notify_save_and_load_back()
    {
        var user = Asset<User>();
        user.OnValueChange.AddListener(() => log.Add("change"));
        // A fresh user starts with 100 fragments, and AddFragment(-5) still adds 5, giving 105.
        user.AddFragment(-5);
        Assert.Equal(105, user.Fragment);
        // Removing 200 from 105 stops at 0. This change and the four after it each notify once,
        // five in all.
        user.RemoveFragment(200);
        user.SwitchMuteMusic();
        user.VolumeSound = 0.8f;
        user.Time2 = 42;
        Assert.Equal(5, log.Count);

        var loaded = Asset<User>();
        loaded.Load();
        // A new asset loading the save reads 0 fragments, music muted at volume 0, sound at 0.8
        // and Time2 at 42.
        Assert.Equal((0, true, 0f, 0.8f, 42d), (loaded.Fragment, loaded.MuteMusic, loaded.VolumeMusic, loaded.VolumeSound, loaded.Time2));
    }

    [Fact]
    public void User_clamps_fragments_and_volumes()
    {
        var user = Asset<User>();
        // Removing a negative amount leaves the 100 fragments unchanged, and setting -5 clamps the
        // count to 0.
        user.RemoveFragment(-3);
        Assert.Equal(100, user.Fragment);
        user.Fragment = -5;
        Assert.Equal(0, user.Fragment);
        // Music volume is clamped to 0..1 and the mute flag follows it: 1.4 becomes 1 and unmuted,
        // and -1 becomes 0 and muted.
        user.VolumeMusic = 1.4f;
        Assert.Equal((1f, false), (user.VolumeMusic, user.MuteMusic));
        user.VolumeMusic = -1f;
        Assert.Equal((0f, true), (user.VolumeMusic, user.MuteMusic));
        // Unmuting from volume 0 sets the volume to 0.5, and assigning the same 0.5 again fires no
        // change.
        user.SwitchMuteMusic();
        Assert.Equal((0.5f, false), (user.VolumeMusic, user.MuteMusic));
        user.OnValueChange.AddListener(() => log.Add("change"));
        user.VolumeMusic = 0.5f;
        Assert.Empty(log);
    }

    [Fact]
    public void Progress_tracks_levels_saves_and_merges_the_file_on_load()
    {
        var progress = Levels(2, 1, 3);
        progress.SetFragments(0, new[] { true, false });
        // Level 0 has two fragments, and only the first is earned.
        progress.SetLevelCompleted(0);
        Assert.Equal((true, true, false), (progress.IsCompleted(0), progress.IsFragmentEarned(0, 0), progress.IsFragmentEarned(0, 1)));
        // With one of three levels completed, the last unlocked id is 2 and the progression is
        // 2/3.
        Assert.Equal((2, 2f / 3), (progress.GetLastUnlockedLevelId(), progress.GetNormalizedProgression()));

        // The loaded asset lists three fragments for level 0. Loading keeps the two saved values
        // and leaves the extra fragment false.
        var loaded = Levels(3, 1, 3);
        loaded.Load();
        Assert.True(loaded.IsCompleted(0));
        Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => loaded.IsFragmentEarned(0, i)));
        // After FragmentCount(9, 4), level 2 reports four fragments and the save holds four false
        // values.
        loaded.FragmentCount(9, 4);
        Assert.Equal(4, loaded.GetFragmentLenght(2));
        Assert.Contains("[false,false,false,false]", Saved("progress.txt"));
    }

    [Fact]
    public void Progress_reports_unlisted_levels_and_fragments()
    {
        var progress = Levels(1);
        // Each of these five out-of-range calls writes one error: completion of 5, fragment 3 of
        // level 0, level -1, the length of 7, and completing 4. Unlisted fragments read as earned,
        // and unlisted lengths read as 0.
        Assert.False(progress.IsCompleted(5));
        Assert.True(progress.IsFragmentEarned(0, 3));
        Assert.True(progress.IsFragmentEarned(-1, 0));
        Assert.Equal(0, progress.GetFragmentLenght(7));
        progress.SetLevelCompleted(4);
        Assert.Equal(5, errors.ToString().Split("Error").Length - 1);
        // With a single level, the last unlocked id is 1 both before and after completing it.
        Assert.Equal(1, progress.GetLastUnlockedLevelId());
        progress.SetLevelCompleted(0);
        Assert.Equal(1, progress.GetLastUnlockedLevelId());
    }

    [Fact]
    public void Progress_inspector_toggles_run_once()
    {
        var progress = Levels(2, 1);
        progress.OnValueChange.AddListener(() => log.Add("change"));
        // Each inspector toggle runs its action on the edit: save writes the file, allCompleted
        // unlocks both levels, and reset clears completion and fragments, then saves.
        Host.Edit(progress, "save", true);
        Assert.Contains("isCompleted", Saved("progress.txt"));
        Host.Edit(progress, "allCompleted", true);
        Assert.Equal(2, progress.GetLastUnlockedLevelId());
        progress.SetFragments(0, new[] { true, true });
        Host.Edit(progress, "reset", true);
        Assert.Equal((1, false), (progress.GetLastUnlockedLevelId(), progress.IsFragmentEarned(0, 1)));
        Assert.DoesNotContain("true", Saved("progress.txt"));
        // Changing the order alone keeps the last unlocked id, and reorder restores ascending ids.
        Host.Edit(progress, "order", new[] { 1, 0 });
        Assert.Equal(1, progress.GetLastUnlockedLevelId());
        Host.Edit(progress, "reorder", true);
        Assert.Equal(new[] { 0, 1 }, progress.Order);
        // Six edits and calls give six change notifications.
        Assert.Equal(6, log.Count);
    }

    [Fact]
    public void ProcessDirection_edits_the_queue_of_moves()
    {
        var moves = Asset<ProcessDirection>();
        moves.OnValueChange.AddListener(() => log.Add("change"));
        moves.AddDirection(0);
        moves.AddDirection(2);
        // AddDirectionAtIndex inserts at index 1, between the two moves already added.
        moves.AddDirectionAtIndex(1, Direction.left);
        moves.ReverseDirectionAtIndex(0);
        moves.ReplaceDirectionAtIndex(2, Direction.forward);
        moves.OneWayDirectionAtIndex(1, Direction.right);
        moves.OneWayDirectionAtIndex(2, Direction.left);
        moves.RemoveDirectionAtIndex(0);
        // After the edits and the removal of index 0, the queue reads right then forward.
        // OneWayDirectionAtIndex(2, left) leaves forward in place.
        Assert.Equal(new[] { Direction.right, Direction.forward }, Enumerable.Range(0, moves.Count).Select(moves.GetDirection));
        // Eight edits notify seven times, so one of them changes nothing.
        Assert.Equal(7, log.Count);
        moves.IsProcessing = true;
        // Clear also ends processing, and the edit that follows sets the flag back. These steps
        // bring the log from 7 to 9.
        moves.Clear();
        Assert.False(moves.IsProcessing);
        Host.Edit(moves, "isProcessing", true);
        Assert.Equal((0, true, 9), (moves.Count, moves.IsProcessing, log.Count));
    }

    [Fact]
    public void ProcessDirection_ignores_indexes_past_the_end()
    {
        var moves = Asset<ProcessDirection>();
        moves.AddDirection(1);
        moves.OnValueChange.AddListener(() => log.Add("change"));
        // Every index here is one past the end of a one-move queue. No edit notifies, and the
        // count stays at 1.
        moves.ReverseDirectionAtIndex(1);
        moves.ReplaceDirectionAtIndex(1, Direction.left);
        moves.OneWayDirectionAtIndex(1, Direction.back);
        moves.RemoveDirectionAtIndex(1);
        Assert.Equal((1, Direction.back), (moves.Count, moves.GetDirection(0)));
        Assert.Empty(log);
        // Reading past the end throws ArgumentOutOfRangeException.
        Assert.Throws<ArgumentOutOfRangeException>(() => moves.GetDirection(1));
    }

    [Fact]
    public void Inventory_keeps_vision_and_geometries_and_saves()
    {
        var mesh = new Mesh();
        // Vision starts at 2. Geometry 0 is unlocked, and geometry 1 is locked but selected.
        var inventory = Asset<Inventory>(("vision", 2), ("geometryUnlocked", new[] { true, false }), ("geometrySelected", 1), ("geometryMeshes", new[] { new Mesh(), mesh }));
        inventory.OnValueChange.AddListener(() => log.Add("change"));
        // The decrement notifies once and saves, so a loaded asset reads vision 1.
        inventory.Vision--;
        var own = new Mesh();
        var loaded = Asset<Inventory>(("geometryMeshes", new[] { new Mesh(), own }));
        loaded.Load();
        Assert.Equal((1, 1), (loaded.Vision, log.Count));
        // Meshes come from the loading asset rather than the save, so the saved selection 1 picks
        // that asset's own mesh.
        Assert.Same(own, loaded.GetCurrentGeometryMesh());
        Assert.Equal((true, false, false, true), (inventory.IsGeometryUnlocked(0), inventory.IsGeometryUnlocked(1), inventory.IsGeometrySelected(0), inventory.IsGeometrySelected(1)));
        Assert.Same(mesh, inventory.GetCurrentGeometryMesh());
        // Unlocked index 2, selected index -1 and the current mesh of an empty asset each log one
        // is not listed error, three in all. They return false, false and null.
        Assert.False(inventory.IsGeometryUnlocked(2));
        Assert.False(inventory.IsGeometrySelected(-1));
        Assert.Null(Asset<Inventory>().GetCurrentGeometryMesh());
        Assert.Equal(3, errors.ToString().Split("is not listed").Length - 1);
    }

    [Fact]
    public void Localization_finds_texts_and_gives_back_unknown_keys()
    {
        var localization = Asset<Localization>(("texts", new List<Localization.LocalizedText> { new Localization.LocalizedText { key = "hi", text = "Salut" } }));
        Assert.Equal("Salut", localization.FindLocalizedText("hi"));
        // An unknown key comes back unchanged and is named in the error output.
        Assert.Equal("bye", localization.FindLocalizedText("bye"));
        Assert.Contains("bye", errors.ToString());
    }
}
