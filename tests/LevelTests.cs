/*
 * Drives the game's levels through Scene commands and checks the one-line replies the scene gives
 * back. Each test loads a level, feeds input commands such as key, touch, tilt and wait, and
 * sometimes moves objects or sets prefs directly. It then asserts on parts of the reply: points,
 * her position, the popup state or the level loaded next. Line serves tests that only need the
 * final reply, and Tap turns a world position into a short touch.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>Loads a scene, runs the commands and gives the last line shown.</summary>
    internal static string Line(string scene, params string[] commands)
    {
        Scene s = Scene.Load(scene);
        string line = null;
        // Commands that answer null leave the previous reply in place, so the result is the last
        // non-null answer, or null if none answered.
        foreach (string c in commands) line = s.Do(c) ?? line;
        return line;
    }

    [Fact]
    public void Level1SteersBouncesAndCountsMagic()
    {
        Scene s = Scene.Load("level1");
        s.Do("wait 1");
        Transform her = Scene.Get<Character1>().transform;
        // After a second of falling she must still be above y -9; the test name credits this to a
        // bounce.
        Assert.True(her.position.y > -9);
        s.Do("key RightArrow");
        s.Do("wait 0.5");
        Assert.True(her.position.x > 2);
        // A magic spawned on her position overlaps her at once, so the next 0.1 s must count one
        // point.
        Magic1.CreateMagic(her.position);
        Assert.Contains("points 1 ", s.Do("wait 0.1"));
    }

    [Fact]
    public void Level1TargetEndsTheLevelAndTheDemoAsksForMore()
    {
        // Presetting 10 points meets the target within the first frames; in demo mode the same win
        // leads to PlayMore instead of LevelComplete.
        Assert.Contains("level LevelComplete", Line("level1", "pref Level1Points 10", "wait 0.1"));
        Assert.Contains("level PlayMore", Line("level1", "pref Level1Points 10", "demo on", "wait 0.1"));
    }

    [Fact]
    public void Level1FallShowsThePopupOrCompletesPastTheTarget()
    {
        Scene s = Scene.Load("level1");
        s.Do("wait 0.1");
        // Dropping her to y -40 counts as a fall, and the popup text reports the 0 magics
        // gathered.
        Scene.Get<Character1>().transform.position = new Vector3(0, -40);
        string line = s.Do("wait 0.1");
        Assert.Contains("popup up", line);
        Assert.Contains("Negative death: 0 magics at level 1", line);

        s = Scene.Load("level1");
        // In replay with the target already met, the same fall completes the level instead of
        // showing the popup.
        s.Do("replay on");
        s.Do("pref Level1Points 10");
        s.Do("wait 0.1");
        Scene.Get<Character1>().transform.position = new Vector3(0, -40);
        Assert.Contains("level LevelComplete", s.Do("wait 0.1"));
    }

    static float[] ActiveCoins()
    {
        // Passing false leaves out inactive coins, and sorting by x makes the comparison
        // independent of child order.
        return Scene.Get<GameManagerL02>().GetComponentsInChildren<CoinL02>(false).Select(c => c.transform.position.x).OrderBy(x => x).ToArray();
    }

    [Fact]
    public void Level2JumpsToTheNextPlatformAndTakesItsCoin()
    {
        // Half a second settles her; 1.5 s after Space she must stand at x 15, y 0.5, where the
        // first coin sits, hence one point.
        string line = Line("level2", "wait 0.5", "key Space", "wait 1.5");
        Assert.Contains("points 1 ", line);
        Assert.Contains("her (15.00, 0.50", line);
    }

    [Fact]
    public void Level2UpperLeftTapJumpsFromTheThirdPlatformToo()
    {
        Scene s = Scene.Load("level2");
        s.Do("wait 0.5");
        Transform her = Scene.Get<PlayerL02>().transform;
        // Each pass takes 1.5 s, like the Space jump above, so the third pass jumps from the third
        // platform; each upper-left touch must move her right within 0.1 s.
        for (int i = 0; i < 3; i++)
        {
            float x = her.position.x;
            s.Do("touch 0.1 0.9");
            s.Do("wait 0.1");
            Assert.True(her.position.x > x);
            s.Do("lift");
            s.Do("wait 1.4");
        }
    }

    [Fact]
    public void Level2SnifferAttackNeverTakesTheScoreBelowZero()
    {
        Scene s = Scene.Load("level2");
        s.Do("pref Level2Points 1");
        s.Do("wait 0.5");
        // Inactive children are included so an idle sniffer can be picked and activated on her
        // position.
        SnifferL02 sniffer = Scene.Get<GameManagerL02>().GetComponentsInChildren<SnifferL02>(true).First(x => !x.gameObject.activeSelf);
        sniffer.activate(Scene.Get<PlayerL02>().transform.position);
        // From 1 point the attack brings the score to 0 within 5.1 s. Seven more seconds of attack
        // must not push it below 0, while the SnifferAttack clip keeps playing.
        Assert.Contains("points 0 ", s.Do("wait 5.1"));
        Assert.Contains("points 0 ", s.Do("wait 7"));
        Assert.Equal("SnifferAttack", sniffer.sprite.clipPlaying);
    }

    [Fact]
    public void Level2FallStopsTimeAndRetryPlacesTheCoinsAsAtTheStart()
    {
        Scene s = Scene.Load("level2");
        s.Do("wait 0.5");
        float[] first = ActiveCoins();
        // The five coins start 15 apart, from x 15 to 75.
        Assert.Equal(new float[] { 15, 30, 45, 60, 75 }, first);
        // Setting her y to -2 is enough to count as a fall here, and the popup must also freeze
        // time.
        Scene.Get<PlayerL02>().transform.position = new Vector3(0, -2);
        Assert.Contains("popup up", s.Do("wait 0.1"));
        Assert.Equal(0, Time.timeScale);
        // After retry the popup goes down within 0.5 s, and the active coins sit at exactly the x
        // values they had at the start.
        s.Do("retry");
        Assert.Contains("popup down", s.Do("wait 0.5"));
        Assert.Equal(first, ActiveCoins());
    }

    [Fact]
    public void Level3TiltSwingsHerAndCatchesMagic()
    {
        Scene s = Scene.Load("level3");
        // Tilting by 0.5 for two seconds must swing her past x 7.
        s.Do("tilt 0.5");
        s.Do("wait 2");
        Transform her = Scene.Get<Character3>().transform;
        Assert.True(her.position.x > 7);
        Scene.Get<Magic3>().transform.position = her.position;
        Assert.Contains("points 1 ", s.Do("wait 0.1"));
    }

    [Fact]
    public void Level3HazardKillsAndPointsToWinComplete()
    {
        Scene s = Scene.Load("level3");
        s.Do("wait 0.1");
        // Moving the hazard onto her must kill her within the next 0.1 s.
        Scene.Get<Hazard3>().transform.position = Scene.Get<Character3>().transform.position;
        Assert.Contains("popup up", s.Do("wait 0.1"));
        Assert.Contains("level LevelComplete", Line("level3", "pref Level3Points 10", "wait 0.1"));
        // With replay on, the last '|'-separated part of the reply must not mention a level, so no
        // level gets loaded.
        Assert.DoesNotContain("level", Line("level3", "pref Level3Points 10", "replay on", "wait 0.1").Split('|').Last());
    }

    [Fact]
    public void Level4ClimbsAndDivesWithinItsBandAsSheDrifts()
    {
        Scene s = Scene.Load("level4");
        s.Do("key UpArrow");
        // A second of climbing must end with the reply's position reading 5.00, 0.00); the test
        // name treats this y and the -8.00 below as the edges of her band.
        Assert.Contains("5.00, 0.00) |", s.Do("wait 1"));
        s.Do("release UpArrow");
        s.Do("touch 0.5 0.1");
        // A touch near the bottom of the screen makes her dive, and a second later she must read x
        // 19.80, y -8.00.
        Assert.Contains("her (19.80, -8.00", s.Do("wait 1"));
    }

    [Fact]
    public void Level4SpawnsObstaclesAndCoinsApart()
    {
        Scene s = Scene.Load("level4");
        s.Do("wait 0.1");
        // Her collider is disabled so no obstacle can end the run during the 1500 frames.
        Scene.Get<PlayerL04>().GetComponent<Collider>().enabled = false;
        GameManagerL04 manager = Scene.Get<GameManagerL04>();
        HashSet<Component> seen = new HashSet<Component>();
        for (int frame = 0; frame < 1500; frame++)
        {
            Engine.Frame();
            EnemyL04[] enemies = manager.GetComponentsInChildren<EnemyL04>(false);
            CoinL04[] coins = manager.GetComponentsInChildren<CoinL04>(false);
            // seen.Add returns true only for components not yet recorded, so each enemy or coin is
            // checked once, when it appears. It is checked against every active item of the other
            // kind, all of which must be at least 7 units away.
            foreach (Component fresh in enemies.Cast<Component>().Concat(coins).Where(seen.Add).ToArray())
                foreach (Component other in fresh is EnemyL04 ? (Component[])coins : enemies)
                    Assert.True(Vector3.Distance(fresh.transform.position, other.transform.position) >= 7);
            // Deactivated items are forgotten, so a pooled object that comes back counts as fresh
            // and is checked again.
            seen.RemoveWhere(c => !c.gameObject.activeSelf);
        }
        Assert.NotEmpty(manager.GetComponentsInChildren<CoinL04>(false));
    }

    [Fact]
    public void Level4ObstacleShowsThePopupAndMaxScoreCompletes()
    {
        Scene s = Scene.Load("level4");
        // After 1.1 s at least one obstacle exists for Scene.Get to find.
        s.Do("wait 1.1");
        EnemyL04 obstacle = Scene.Get<EnemyL04>();
        obstacle.transform.position = Scene.Get<PlayerL04>().transform.position;
        Assert.Contains("popup up", s.Do("wait 0.1"));
        s.Do("retry");
        // Retry must lower the popup and put her back at x 0.20, y 0.00 within 0.02 s.
        Assert.Contains("popup down | her (0.20, 0.00", s.Do("wait 0.02"));
        Assert.Contains("level LevelComplete", Line("level4", "pref Level4Points 10", "wait 0.1"));
    }

    static void Tap(Scene s, Vector3 world)
    {
        // Scene.Viewport gives the touch arguments for a world point; the press lasts one 0.02 s
        // wait before the lift.
        s.Do("touch " + Scene.Viewport(world));
        s.Do("wait 0.02");
        s.Do("lift");
    }

    [Fact]
    public void Level5MovesBetweenBasesAndTakesTappedStars()
    {
        Scene s = Scene.Load("level5");
        s.Do("wait 2.5");
        // After 2.5 s, a touch at viewport (0.2, 0.6) must move her onto the base at (-6, 1)
        // within 0.1 s.
        s.Do("touch 0.2 0.6");
        s.Do("wait 0.1");
        Assert.Equal(new Vector3(-6, 1), Scene.Get<Character5>().transform.position);
        s.Do("lift");
        Tap(s, Scene.Get<Star5>().transform.position);
        Assert.Contains("points 1 ", s.Do("wait 0.1"));
    }

    [Fact]
    public void Level5CastNeedsPointsAndOnlyAnExhaustedBossIsHurt()
    {
        Scene s = Scene.Load("level5");
        s.Do("wait 0.5");
        Enemy5 boss = Scene.Get<Enemy5>();
        Tap(s, boss.transform.position);
        // Without points a cast only flashes, and the projectile stays inactive.
        Assert.Contains("flash on", s.Do("wait 0.1"));
        Assert.False(Scene.Get<Character5>().projectile.activeSelf);

        // Six points pay for a cast, but a boss that is not exhausted keeps 3 hp and raises its
        // shield.
        for (int i = 0; i < 6; i++) Scene.Get<Character5>().AddPoint();
        Tap(s, boss.transform.position);
        Assert.Contains("hp 3 shield up", s.Do("wait 1.5"));

        // With hp forced to 1, the boss is Exhausted 11 s later, and a cast then finishes it and
        // completes the level.
        boss.hp = 1;
        s.Do("wait 11");
        Assert.Contains("boss Exhausted", s.Do("wait 0.1"));
        Tap(s, boss.transform.position);
        Assert.Contains("level LevelComplete", s.Do("wait 2"));
    }

    [Fact]
    public void Level5BossShotThatReachesHerShowsThePopupAndLeavesLevel3sPoints()
    {
        Scene s = Scene.Load("level5");
        s.Do("pref Level3Points 4");
        s.Do("wait 3.1");
        // Viewport heights of the three base zones, indexed by the selected base; 0.6 is the zone
        // that led to (-6, 1) above.
        float[] zones = { 0.6f, 0.35f, 0.1f };
        s.Do("touch 0.2 " + zones[GameManager5.instance.baseSelected]);
        s.Do("wait 0.1");
        s.Do("lift");
        Assert.Contains("popup up", s.Do("wait 3"));
        // Dying on level 5 must leave the Level3Points pref at the 4 set before.
        Assert.Equal(4, Prefs.Get(Prefs.Type.Level3Points));
    }
}
