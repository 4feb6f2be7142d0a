// Plays the engine's part: sets the scene up, calls Start, then runs a frame per input line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using static TouchOrbitCamera;

// Fixes '.' as the decimal point for float.Parse and the F2 output, since ',' already separates
// numbers in the input.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
string show(Vector3 v) => $"({v.x:F2},{v.y:F2},{v.z:F2})";
// Two zeros are appended so angles[0] and angles[1] exist when fewer arguments are given; with
// none the camera starts at pitch 0, yaw 0.
var angles = args.Select(float.Parse).Append(0).Append(0).ToArray();
Screen.width = 1080;
Screen.height = 1920;
var camera = new GameObject();
camera.AddComponent<Rigidbody>();
camera.transform.rotation = Quaternion.Euler(angles[0], angles[1], 0);
var orbit = camera.AddComponent<TouchOrbitCamera>();
orbit.target = new GameObject().transform;

// Each input line is one frame, and the loop ends when ReadLine returns null.
for (var frame = 0; Console.ReadLine() is string line; frame++)
{
    // Touches and scroll are cleared every frame, while acceleration and the target position carry
    // over until a token sets them again.
    Input.touches = [];
    Input.axes.Clear();
    foreach (var token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        var name = token.Split(':')[0];
        // A token reads name:numbers, and the two appended zeros fill missing values, so
        // began:500,900 gives [500,900,0,0] and a zero delta.
        var v = token.Split(':')[1].Split(',').Select(float.Parse).Append(0).Append(0).ToArray();
        if (name == "scroll")
            Input.axes["Mouse ScrollWheel"] = v[0];
        else if (name == "accel")
            Input.acceleration = new(v[0], v[1], v[2]);
        else if (name == "target")
            orbit.target.position = new(v[0], v[1], v[2]);
        else
            Input.touches = [.. Input.touches, new() { phase = Enum.Parse<TouchPhase>(name, true), position = new(v[0], v[1]), deltaPosition = new(v[2], v[3]) }];
    }
    // Start runs only once, after the first line's input is in place.
    if (frame == 0)
    {
        orbit.Start();
        Console.WriteLine($"x={orbit.x:F2} y={orbit.y:F2} frozen={camera.GetComponent<Rigidbody>().freezeRotation}");
    }
    orbit.Update();
    orbit.LateUpdate();
    Console.WriteLine($"x={orbit.x:F2} y={orbit.y:F2} pos={show(camera.transform.position)} tempScale={tempScale:F2} " +
        $"tempScale1={tempScale1:F2} accel={show(orbit.getAccelerometer(Input.acceleration))}");
}
