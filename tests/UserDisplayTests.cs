/*
 * Checks User displayers, each placed under a UserDisplayer holding the User, by recording their
 * events in log and comparing order and values. Changing the User is expected to redraw active
 * displayers at once, while timed ones are advanced with Frames.
 */
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UserDisplayTests : Scene
{
    UserDisplayer Displayer(User user) => Add<UserDisplayer>(null, ("item", user));

    [Fact]
    public void Displayer_loads_on_awake_and_redraws_its_property_displayers()
    {
        // Set on a separate instance, so the "shown 7" below relies on a fresh User reading the
        // value back.
        Asset<User>().Fragment = 7;
        var user = Asset<User>();
        var shown = Add<DisplayUserFragment>(Displayer(user), ("fragmentValueChange", On<IntEvent, int>("shown")));
        user.AddFragment(1);
        shown.gameObject.SetActive(false);
        user.AddFragment(1);
        shown.gameObject.SetActive(true);
        // 7 on wake, 8 after the first add, nothing while inactive, then 9 on re-enable.
        Assert.Equal(new[] { "shown 7", "shown 8", "shown 9" }, log);
    }

    [Fact]
    public void Displayer_without_item_logs_an_error()
    {
        Add<UserDisplayer>();
        Assert.Contains("does not contain any item", errors.ToString());
    }

    [Fact]
    public void Fragment_text_shows_the_total()
    {
        var user = Asset<User>();
        var text = Add<DisplayUserFragmentText>(Displayer(user)).GetComponent<Text>();
        user.AddFragment(3);
        // A fresh User is expected to hold 100, so adding 3 shows 103.
        Assert.Equal("103", text.text);
    }

    [Fact]
    public void Item_unlocked_needs_at_least_its_cost()
    {
        var user = Asset<User>();
        Add<DisplayUserFragmentItemUnlocked>(Displayer(user), ("itemCost", 100), ("onEnoughtFragment", On("enough")), ("onNotEnoughtFragment", On("short")));
        user.RemoveFragment(1);
        // 100 meets the cost of 100, giving "enough"; removing one leaves 99, giving "short".
        Assert.Equal(new[] { "enough", "short" }, log);
    }

    [Fact]
    public void Has_fragment_condition_answers_both_forms()
    {
        var user = Asset<User>();
        Condition condition = Add<HasUserFragment>(Displayer(user));
        Assert.True(condition.IsValid());
        user.Fragment = 0;
        Assert.False(condition.IsValid(condition.gameObject));
    }

    [Fact]
    public void Incremented_fragment_counts_to_the_new_total()
    {
        var user = Asset<User>();
        var counter = Add<DisplayUserIncrementedFragment>(Displayer(user), ("onEndIncrement", On("end")));
        var text = counter.GetComponent<Text>();
        Assert.Equal("100", text.text);
        user.AddFragment(50);
        // Half a second moves the text only from 100 to 110, so the count runs over time; 2.5 more
        // seconds reach 150 and fire the end event once.
        Frames(10, 0.05f);
        Assert.Equal("110", text.text);
        Frames(50, 0.05f);
        Assert.Equal(("150", 1), (text.text, log.Count));
        user.RemoveFragment(500);
        // Within 0.1 s of removing 500 the text is expected at 144, so counting down is gradual
        // too.
        Frames(2, 0.05f);
        Assert.Equal("144", text.text);
    }

    [Fact]
    public void Mute_switches_show_muted_and_not_muted()
    {
        var user = Asset<User>();
        var displayer = Displayer(user);
        Add<DisplayUserMuteMusic>(displayer, ("onMuted", On("music off")), ("onNotMuted", On("music on")));
        Add<DisplayUserMuteSound>(displayer, ("onMuted", On("sound off")), ("onNotMuted", On("sound on")));
        user.SwitchMuteSound();
        user.SwitchMuteMusic();
        // Each switch redraws both: on/on at wake, then sound muted, then music muted too.
        Assert.Equal(new[] { "music on", "sound on", "music on", "sound off", "music off", "sound off" }, log);
    }

    [Fact]
    public void Volumes_reach_events_and_audio_sources()
    {
        var user = Asset<User>();
        var displayer = Displayer(user);
        Add<DisplayUserVolumeMusic>(displayer, ("onVolumeChange", On<FloatEvent, float>("music")));
        Add<DisplayUserVolumeSound>(displayer, ("onVolumeChange", On<FloatEvent, float>("sound")));
        var music = Add<DisplayUserVolumeMusicAudioSource>(displayer).GetComponent<AudioSource>();
        var sound = Add<DisplayUserVolumeSoundAudioSource>(displayer).GetComponent<AudioSource>();
        user.VolumeMusic = 0.25f;
        user.SwitchMuteSound();
        Assert.Equal((0.25f, 0f), (music.volume, sound.volume));
        // Volumes start at 0.5; each change redraws both events, and muting sound zeroes its
        // volume.
        Assert.Equal(new[] { "music 0.5", "sound 0.5", "music 0.25", "sound 0.5", "music 0.25", "sound 0" }, log);
    }

    [Fact]
    public void Video_slots_are_used_then_count_down()
    {
        var user = Asset<User>();
        // A current timestamp set before waking is expected to leave one video.
        user.Time1 = System.DateTime.Now.Ticks;
        var text = Add<Text>();
        var video = Add<DisplayUserVideoLeft>(Displayer(user), ("text", text), ("onVideo", On("video")), ("onNoVideo", On("no video")));
        Assert.Equal("Video left : 1", text.text);
        video.SeeVideo();
        video.RemoveVideo();
        Assert.True(user.Time2 > 0);
        video.SeeVideo();
        var clock = Stopwatch.StartNew();
        // Polls with real sleeps for up to three seconds, as the wait message is not tied to a
        // frame count; if it never appears the next assert fails.
        while (!text.text.StartsWith("Wait") && clock.ElapsedMilliseconds < 3000)
        {
            Thread.Sleep(20);
            Frames();
        }
        Assert.Equal("Wait 24 hours", text.text);
        Assert.Equal(new[] { "video", "no video" }, log);
    }

    [Fact]
    public void Level_fragments_start_from_the_saved_count_and_are_written_back()
    {
        Asset<User>().Fragment = 40;
        var level = Add<UserLevelDisplayer>(null, ("item", Asset<User>()), ("onFragmentChange", On<IntEvent, int>("shown")));
        var pickup = Add<DisplayUserLevelFragment>(level);
        Frames();
        pickup.AddFragment(5);
        // Reset takes the shown count back to the saved 40.
        level.Reset();
        pickup.AddFragment(5);
        pickup.AddFragment(5);
        Add<DisplayUserLevel>(level).SetLevelCompleted();
        Assert.Equal(50, level.Item.Fragment);
        // Completion writes 50 back to the User and shows 50 once more.
        Assert.Equal(new[] { "shown 40", "shown 45", "shown 40", "shown 45", "shown 50", "shown 50" }, log);
    }
}
