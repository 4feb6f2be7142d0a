/*
 * xUnit tests that drive TouchOrbitCamera through the UnityEngine stub. The constructor sets up a
 * 1080×1920 screen, accelerometer (0,3,4) and a camera with a Rigidbody turned to pitch -10 and
 * yaw 30. It also gives the camera an empty target and then calls Start. Frame stands in for one
 * engine frame: it sets the touches, runs Update then LateUpdate and returns the orbit angles x
 * and y. Input is static, so the scroll test clears the axis it sets.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static TouchOrbitCamera;
using static UnityEngine.TouchPhase;

public class TouchOrbitCameraTests
{
    readonly TouchOrbitCamera orbit;

    public TouchOrbitCameraTests()
    {
        Screen.width = 1080;
        Screen.height = 1920;
        Input.acceleration = new(0, 3, 4);
        var camera = new GameObject();
        camera.AddComponent<Rigidbody>();
        camera.transform.rotation = Quaternion.Euler(-10, 30, 0);
        orbit = camera.AddComponent<TouchOrbitCamera>();
        orbit.target = new GameObject().transform;
        orbit.Start();
    }

    (float, float) Frame(params Touch[] touches)
    {
        Input.touches = touches;
        orbit.Update();
        orbit.LateUpdate();
        return (orbit.x, orbit.y);
    }

    /// <summary>
    /// Only a horizontal delta can be given, which is all the pinch checks need.
    /// </summary>
    static Touch Finger(TouchPhase phase, float x, float y, float dx = 0) => new() { phase = phase, position = new(x, y), deltaPosition = new(dx, 0) };

    /// <summary>
    /// Rounding to three places absorbs float error from the quaternion maths.
    /// </summary>
    static (double, double, double) Round(Vector3 v) => (Math.Round(v.x, 3), Math.Round(v.y, 3), Math.Round(v.z, 3));

    [Fact]
    public void StartKeepsPlacedAnglesFreezesRigidbodyAndSetsTouchArea()
    {
        Frame();
        // The -10 pitch reads back as 350 because eulerAngles wraps into 0–360.
        Assert.Equal((350.0, 30.5, 0.0), Round(orbit.transform.eulerAngles));
        Assert.True(orbit.GetComponent<Rigidbody>().freezeRotation);
        // The area's lower edge is y 384, so 383 falls just outside it.
        Assert.True(TouchArea.Contains(new(0, 384)) && !TouchArea.Contains(new(0, 383)));
    }

    [Fact]
    public void SwipeInTouchAreaTurnsThenDrifts()
    {
        // Zeroing the angles lets each expected pair show the running result from a known start.
        orbit.x = orbit.y = 0;
        Assert.Equal((-0.5f, 0f), Frame(Finger(Began, 500, 900)));
        Assert.Equal((1f, 1f), Frame(Finger(Moved, 590, 810)));
        Assert.Equal((1.5f, 1f), Frame());
        Assert.Equal((0f, 1f), Frame(Finger(Moved, 410, 900)));
        // y 100 lies below TouchArea's lower edge at 384, and y stays at 1.
        Assert.Equal((-0.5f, 1f), Frame(Finger(Moved, 590, 100)));
    }

    [Fact]
    public void ScrollAndPinchZoomWithinLimits()
    {
        Input.axes["Mouse ScrollWheel"] = -10;
        Frame();
        Input.axes.Clear();
        // A scroll of -10 is expected to give tempScale 15/8, with tempScale1 the rest of 2.38;
        // the axis is then cleared so later frames see no scroll.
        Assert.Equal((15 / 8f, 2.38f - 15 / 8f), (tempScale, tempScale1));
        // Fingers 200 apart spreading by 6 each take tempScale from 15/8 to 14/8.
        Frame(Finger(Moved, 400, 1000, -6), Finger(Moved, 600, 1000, 6));
        Assert.Equal(14 / 8f, tempScale);
        Frame(Finger(Moved, 0, 1000, -200), Finger(Moved, 600, 1000, 200));
        // A much larger spread is expected to stop at 10/8.
        Assert.Equal(10 / 8f, tempScale);
    }

    [Fact]
    public void LateUpdatePlacesCameraAroundTargetWithPitchClamped()
    {
        orbit.target.position = new(1, 2, 3);
        orbit.yMaxLimit = 90;
        orbit.x = 0.5f;
        orbit.y = 100;
        // y 100 comes back clamped to yMaxLimit 90, and the camera sits at height 14.5, 12.5 above
        // the target.
        Assert.Equal((0f, 90f), Frame());
        var position = orbit.transform.position;
        Assert.Equal((1.0, 14.5, 3.0), Round(position));
        orbit.target = null;
        Frame();
        // With no target, the frame leaves the camera where it was.
        Assert.Equal(position, orbit.transform.position);
    }

    [Fact]
    public void ClampAngleWrapsByWholeTurnThenClamps()
    {
        // With limits -40 and 80: 350 becomes -10, -350 becomes 10 and 190 becomes -170, then
        // clamped to -40.
        Assert.Equal([20f, 80, -40, -10, -40, 10], new[] { 20, 100, -100, 350, 190, -350 }.Select(angle => ClampAngle(angle, -40, 80)));
    }

    [Fact]
    public void AccelerometerIsReadAgainstCalibration()
    {
        // Start read the same (0,3,4), whose length is 5, and that is expected to come back as
        // (5,0,0).
        Assert.Equal((5.0, 0.0, 0.0), Round(orbit.getAccelerometer(Input.acceleration)));
    }
}
