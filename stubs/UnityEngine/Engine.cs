// Stand-in for the Unity engine, not the engine: maths, time, input, the application, and Host.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public record struct Vector2(float x, float y);

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 up => new Vector3(0, 1, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

    public static Vector3 Cross(Vector3 a, Vector3 b) =>
        new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

public record struct Quaternion(float x, float y, float z, float w)
{
    // Degrees, applied about z, then x, then y.
    public static Quaternion Euler(float x, float y, float z) =>
        About(Vector3.up, y) * About(new Vector3(1, 0, 0), x) * About(new Vector3(0, 0, 1), z);

    static Quaternion About(Vector3 axis, float degrees)
    {
        var half = degrees * MathF.PI / 360f;
        var sin = axis * MathF.Sin(half);
        return new Quaternion(sin.x, sin.y, sin.z, MathF.Cos(half));
    }

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = Vector3.Cross(u, v) * 2f;
        return v + t * q.w + Vector3.Cross(u, t);
    }
}

public static class Mathf
{
    public static float Sqrt(float f) => MathF.Sqrt(f);

    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random
{
    /// <summary>
    /// NextSingle stays below 1, so this never returns max, whereas Unity's float Range can return
    /// max itself.
    /// </summary>
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    internal static float time;
}

public class WaitForSeconds(float seconds)
{
    internal readonly float seconds = seconds;
}

public enum KeyCode
{
    LeftShift
}

public static class Input
{
    // Set by the host as the keyboard and mouse would.
    public static readonly Dictionary<string, float> axes = new();
    public static readonly HashSet<string> buttonsDown = new();
    public static readonly HashSet<KeyCode> keysHeld = new();

    /// <summary>
    /// An axis that was never set gives 0 here, whereas Unity throws for an axis that is not set
    /// up, and it applies no smoothing.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

    public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);

    public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
}

public enum CursorLockMode
{
    None,
    Locked
}

public static class Cursor
{
    public static CursorLockMode lockState;
}

public static class Application
{
    public static int targetFrameRate = -1;

    public static bool quitCalled { get; internal set; }

    /// <summary>
    /// This only records the call, whereas Unity would close a built player.
    /// </summary>
    public static void Quit() => quitCalled = true;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Host
{
    public static void Frame(float deltaTime)
    {
        // As in Unity, a scene asked for during a frame loads at the start of the next one.
        var loads = SceneManager.pending.ToList();
        SceneManager.pending.Clear();
        loads.ForEach(SceneManager.Load);

        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        // A coroutine ends with its object; one started during this frame waits for the next.
        MonoBehaviour.routines.RemoveAll(r => !GameObject.all.Contains(r.owner.gameObject));
        var due = MonoBehaviour.routines.Where(r => r.time <= Time.time).ToList();
        var live = GameObject.all.Where(g => g.activeSelf)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        foreach (var b in live.Where(b => !b.started))
        {
            b.started = true;
            b.Call("Start");
        }
        live.ForEach(b => b.Call("Update"));
        foreach (var r in due)
        {
            MonoBehaviour.routines.Remove(r);
            MonoBehaviour.Resume(r.owner, r.routine);
        }

        // Bodies fall here with gravity on y alone and pass through everything, whereas Unity's
        // physics would stop them on colliders.
        foreach (var body in GameObject.all.Select(g => g.GetComponent<Rigidbody>()).Where(b => b?.isKinematic == false))
        {
            body.velocity.y -= 9.81f * deltaTime;
            body.transform.position += body.velocity * deltaTime;
        }
        Input.buttonsDown.Clear();
    }

    public static void Reset()
    {
        GameObject.all.Clear();
        MonoBehaviour.routines.Clear();
        SceneManager.pending.Clear();
        Input.axes.Clear();
        Input.buttonsDown.Clear();
        Input.keysHeld.Clear();
        Cursor.lockState = CursorLockMode.None;
        Application.targetFrameRate = -1;
        Application.quitCalled = false;
    }
}
