/*
 * Exercises InputManager's zone checks and Manager.CameraSize in loaded scenes that are stepped by
 * hand. Each test runs Engine.Frame after a touch or lift before asking Check about it.
 */
using UnityEngine;
using Xunit;

// The scenes share the engine's one loop, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class OwnClassesTests
{
    /// <summary>
    /// Viewport rectangle spanning x 0 to 0.5 and y 0.25 to 0.45, which holds the test touch at
    /// (0.2, 0.3); the rectangle starting at y 0.45 in the first test does not.
    /// </summary>
    static readonly Rect midZone = new Rect(0, 0.25f, 0.5f, 0.2f);

    [Fact]
    public void CheckFindsThePressInsideItsZoneOnly()
    {
        Scene.Load("level5").Do("touch 0.2 0.3");
        Engine.Frame();
        Assert.True(InputManager.Check(midZone));
        Assert.False(InputManager.Check(new Rect(0, 0.45f, 0.5f, 0.25f)));
    }

    [Fact]
    public void BeganHoldsOnlyOnTheFrameOfThePress()
    {
        Scene s = Scene.Load("level5");
        s.Do("touch 0.2 0.3");
        Engine.Frame();
        // Began is true on the first frame after the touch and false on the next, while the plain
        // check still sees the held press.
        Assert.True(InputManager.Check(midZone, TouchPhase.Began));
        Engine.Frame();
        Assert.False(InputManager.Check(midZone, TouchPhase.Began));
        Assert.True(InputManager.Check(midZone));
        s.Do("lift");
        Engine.Frame();
        Assert.False(InputManager.Check(midZone));
    }

    [Fact]
    public void OnAPhoneTheTouchCountsUntilItEnds()
    {
        Scene s = Scene.Load("level5");
        s.Do("phone on");
        Assert.True(InputManager.IsMobile);
        s.Do("touch 0.2 0.3");
        Engine.Frame();
        Assert.True(InputManager.Check(midZone, TouchPhase.Began));
        s.Do("lift");
        Engine.Frame();
        // With phone on, the frame after the lift reports the touch as Ended; with phone off, the
        // same zone no longer counts as pressed.
        Assert.True(InputManager.Check(midZone, TouchPhase.Ended));
        s.Do("phone off");
        Assert.False(InputManager.IsMobile);
        Assert.False(InputManager.Check(midZone));
    }

    [Fact]
    public void CameraSizeFollowsTheCamera()
    {
        Scene.Load("level1");
        Assert.Equal(10f, Manager.CameraSize.x, 3);
        Assert.Equal(16f, Manager.CameraSize.y, 3);
        // Changing the orthographic size and screen width after loading must change CameraSize, so
        // the value is not fixed at load.
        Camera.main.orthographicSize = 8;
        Screen.width = 1024;
        Assert.Equal(8f, Manager.CameraSize.x, 3);
        Assert.Equal(8f, Manager.CameraSize.y, 3);
    }
}
