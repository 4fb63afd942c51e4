/*
 * Checks the non-level scenes and the shared scene driver through the one-line replies of
 * Scene.Do. It covers the menu's unlocked characters, the model selector, bad commands, the
 * tracked card, the HUD, push scheduling and mail sending. Replies start with the elapsed time in
 * brackets, so the expected prefixes also check how much time each command took.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void MenuShowsTheUnlockedCharactersPlayingIdleClips()
    {
        Scene s = Scene.Load("menu");
        s.Do("pref LevelFinished 2");
        // LevelFinished 2 shows Character0 and Character1, each playing Anim1, and Character0's
        // animation is still playing 1.5 s later.
        Assert.StartsWith("[1.00s] shown: Character0 Anim1, Character1 Anim1 |", s.Do("wait 1"));
        Animation clip = GameObject.Find("Character0").GetComponent<Animation>();
        s.Do("wait 1.5");
        Assert.True(clip.isPlaying);
    }

    [Fact]
    public void MenuUnlocksPastTheIdAndFiveCountsAsSix()
    {
        Assert.StartsWith("[0.02s] shown: none", LevelTests.Line("menu", "wait 0.02"));
        // LevelFinished 4 shows characters up to Character3, while 5 already shows Character5, so
        // 5 is treated as 6.
        Assert.EndsWith("Character3 Anim1 | log: 4; 4; 4; 4; 4; 4", LevelTests.Line("menu", "pref LevelFinished 4", "wait 0.02"));
        Assert.Contains("Character5 Anim1 |", LevelTests.Line("menu", "pref LevelFinished 5", "wait 0.02"));
    }

    [Fact]
    public void SelectorShowsTheChosenModelOnly()
    {
        // Two 0.02 s waits give the 0.04 s stamp, and after Alpha4 only Model4 is shown.
        Assert.Equal("[0.04s] shown: Model4", LevelTests.Line("selector", "wait 0.02", "key Alpha4", "wait 0.02"));
    }

    [Fact]
    public void ABadArgumentAnswersALineAndTheSceneRunsOn()
    {
        Scene s = Scene.Load("level1");
        Assert.Equal("bad argument: touch 0.5", s.Do("touch 0.5"));
        // The bad command takes no time: the next wait still stamps 0.02 s.
        Assert.StartsWith("[0.02s] points 0 ", s.Do("wait 0.02"));
    }

    [Fact]
    public void CardShowsTheModelWhileFoundAndThePreviewsLoseTheirMeshes()
    {
        Scene s = Scene.Load("card");
        // Before tracking, everything on the card is off and the preview meshes are already
        // removed. Found and lost switch renderers, colliders and wireframes together and log the
        // change.
        Assert.Contains("renderers off, colliders off, wireframes off | preview mesh gone | word preview gone", s.Do("wait 0.02"));
        s.Do("track found");
        Assert.Contains("renderers on, colliders on, wireframes on |", s.Do("wait 0.02"));
        s.Do("track lost");
        string lost = s.Do("wait 0.02");
        Assert.Contains("renderers off, colliders off, wireframes off |", lost);
        Assert.EndsWith("log: Trackable Card lost", lost);
        s.Do("track found");
        Assert.Contains("renderers on, colliders on, wireframes on | preview mesh gone | word preview gone | log: Trackable Card found", s.Do("wait 0.02"));
    }

    [Fact]
    public void HudHidesTheTargetInReplayAndTutorial()
    {
        Assert.Contains("points 0 at x -8.0 | target shown", LevelTests.Line("level1", "wait 0.02"));
        Assert.Contains("points 0 at x -7.0 | target hidden", LevelTests.Line("level1", "replay on", "wait 0.02"));
        // Replay starts level 1 at x -7 instead of -8; pref Selection 1 on level 2 is the case the
        // test name calls tutorial.
        Assert.Contains("points 0 at x -11.0 | target hidden", LevelTests.Line("level2", "pref Selection 1", "wait 0.02"));
    }

    /// <summary>
    /// A day offset from today in invariant year-month-day form, the form the launch command takes.
    /// </summary>
    static string Date(int days) { return DateTime.Today.AddDays(days).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); }

    [Fact]
    public void PushSchedulesTheFirstDateAheadAtNoonWithItsOwnLabel()
    {
        DateTime start = DateTime.Now;
        // Of the dates 3 days back, 5 ahead and 2 ahead, only the +5 one is scheduled, since it is
        // the first date in the list that lies ahead.
        Assert.Contains("scheduled: ", LevelTests.Line("push", "launch " + Date(-3) + " " + Date(5) + " " + Date(2), "wait 0.02"));
        // Whole minutes from the test start to noon on that day; the delay at the end of the
        // recorded call must equal this or one less, since time passes before scheduling.
        int minutes = (int)DateTime.Today.AddDays(5).AddHours(12).Subtract(start).TotalMinutes;
        string call = AndroidJavaObject.calls[0];
        Assert.Contains("Desbloqueie a sereia Romy, ", call);
        Assert.InRange(int.Parse(call.Substring(call.LastIndexOf(' ') + 1).TrimEnd(')')), minutes - 1, minutes);
        Assert.Equal(1, AndroidJavaObject.calls.Count);
        // Without a launch command nothing is scheduled.
        Assert.StartsWith("[0.02s] nothing scheduled", LevelTests.Line("push", "wait 0.02"));
    }

    [Fact]
    public void MailReportsSuccessOnlyWhenTheEndpointSaysSo()
    {
        Scene s = Scene.Load("mail");
        s.Do("send someone@example.com");
        // A valid address gives true. An invalid one still reaches the endpoint, whose count rises
        // to 2, but gives false, and after the endpoint is disposed any send gives false.
        Assert.StartsWith("[0.02s] mail result true | endpoint received 1", s.Do("wait 0.02"));
        Assert.Equal("someone@example.com", s.endpoint.received[0]["to_email"]);
        s.Do("send nobody");
        Assert.StartsWith("[0.04s] mail result false | endpoint received 2", s.Do("wait 0.02"));
        s.endpoint.Dispose();
        s.Do("send someone@example.com");
        Assert.StartsWith("[0.06s] mail result false", s.Do("wait 0.02"));
    }
}
