// Stand-in for the Unity engine (not rebuilt): only what the script and example use, the maths handed on to System.Numerics.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Unlike Unity, where a destroyed object also tests false, this only checks for null.
    /// </summary>
    public static implicit operator bool(Object o) => o != null;
}

public class GameObject : Object
{
    readonly List<Component> components = [];
    public Transform transform;

    public GameObject() { transform = AddComponent<Transform>(); }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public class Rigidbody : Component { public bool freezeRotation; }

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.Euler(0, 0, 0);

    public Vector3 eulerAngles
    {
        get
        {
            var forward = rotation * new Vector3(0, 0, 1);
            float degrees(double radians) => ((float)(radians * 180 / Math.PI) % 360 + 360) % 360;
            return new(degrees(Math.Asin(Math.Clamp(-forward.y, -1, 1))), degrees(Math.Atan2(forward.x, forward.z)),
                degrees(Math.Atan2((rotation * new Vector3(1, 0, 0)).y, (rotation * new Vector3(0, 1, 0)).y)));
        }
    }
}

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public float magnitude => new N.Vector2(x, y).Length();
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
    public static Vector3 zero => default;
    public static Vector3 one => new(1, 1, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => of(a.n + b.n);
    internal N.Vector3 n => new(x, y, z);
    internal static Vector3 of(N.Vector3 v) => new(v.X, v.Y, v.Z);
}

public struct Quaternion
{
    internal N.Quaternion q;

    public static Quaternion Euler(float x, float y, float z) =>
        new() { q = N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180) };

    public static Quaternion FromToRotation(Vector3 from, Vector3 to)
    {
        var q = new N.Quaternion(N.Vector3.Cross(from.n, to.n), from.n.Length() * to.n.Length() + N.Vector3.Dot(from.n, to.n));
        return new() { q = q == default ? N.Quaternion.Identity : N.Quaternion.Normalize(q) };
    }

    public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.of(N.Vector3.Transform(point.n, rotation.q));
}

public struct Matrix4x4
{
    N.Matrix4x4 m;

    public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) =>
        new() { m = N.Matrix4x4.CreateScale(s.n) * N.Matrix4x4.CreateFromQuaternion(q.q) * N.Matrix4x4.CreateTranslation(pos.n) };

    public Matrix4x4 inverse => new() { m = N.Matrix4x4.Invert(m, out var result) ? result : default };

    public Vector3 MultiplyVector(Vector3 vector) => Vector3.of(N.Vector3.TransformNormal(vector.n, m));
}

public static class Mathf
{
    public static float Sign(float f) => f >= 0 ? 1 : -1;
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
}

public struct Rect(float x, float y, float width, float height)
{
    public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
}

/// <summary>
/// Writable fields here, so callers can set the size; in Unity Screen.width and height are
/// read-only.
/// </summary>
public static class Screen { public static int width, height; }

/// <summary>
/// Unity also has Stationary and Canceled phases, so those names fail to parse in this stub.
/// </summary>
public enum TouchPhase { Began, Moved, Ended }

public struct Touch { public Vector2 position, deltaPosition; public TouchPhase phase; }

public static class Input
{
    public static Touch[] touches = [];
    public static Vector3 acceleration;
    public static readonly Dictionary<string, float> axes = new();
    public static int touchCount => touches.Length;
    public static Touch GetTouch(int index) => touches[index];
    /// <summary>
    /// An axis name with no value gives 0 here, unlike Unity, which throws for an axis that is not
    /// set up.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}
