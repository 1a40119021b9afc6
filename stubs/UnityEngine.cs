// A stand-in for the Unity engine, which no registry serves: a plain, small UnityEngine with only the
// members that src/ calls, written from those callers and the comments in src/, plus what the host
// (example/) needs to drive it: register scenes by name, hold keys and run a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;

    // Clones the prefab's components with their field values into the loaded scene.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (var c in original.components)
        {
            // Fields are copied shallowly, so references to the prefab's own components still
            // point at the prefab, while Unity remaps them to the copy; no Awake is sent either.
            var clone = (Component)c.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        SceneManager.objects.Add(copy);
        return copy;
    }

    // Removes the object at once, or t seconds later; the earliest time asked for wins.
    public static void Destroy(Object obj, float t = 0)
    {
        // A component passed here throws a cast error, while Unity's Destroy removes just that
        // component; with t of 0 the object stops being live at once, while Unity waits until the
        // end of the frame.
        var g = (GameObject)obj;
        g.dieAt = Math.Min(g.dieAt, Time.time + t);
    }

    public static T FindObjectOfType<T>() => SceneManager.Live().Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform = new();
    internal float dieAt = float.PositiveInfinity;
    internal List<Component> components = new();

    public GameObject(string name) { this.name = name; }

    internal bool live => activeSelf && dieAt > Time.time;

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    public void SetActive(bool value) => activeSelf = value;
    public static GameObject Find(string name) => SceneManager.Live().FirstOrDefault(o => o.name == name);

    internal void Send(string message, object arg) { foreach (var b in GetComponents<MonoBehaviour>()) b.Send(message, arg); }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponents<T>() => gameObject.GetComponents<T>();
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        SceneManager.repeats.Add(new Repeat { target = this, method = methodName, next = Time.time + time, rate = repeatRate });

    // Messages reach private methods by name; with no argument, the parameterless overload.
    internal void Send(string message, object arg = null) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
            arg == null ? Type.EmptyTypes : new[] { arg.GetType() }, null)
            ?.Invoke(this, arg == null ? null : new[] { arg });
}

class Repeat { public MonoBehaviour target; public string method; public float next, rate; }

public class Transform
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 up => rotation * new Vector3(0, 1, 0);
    public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    public void Translate(Vector3 translation) => position += rotation * translation;
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new(0, 0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    // A critically damped spring that reaches the target in about smoothTime, each step no longer
    // than maxSpeed allows.
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed = float.PositiveInfinity)
    {
        float dt = Time.deltaTime, w = 2 / smoothTime, decay = MathF.Exp(-w * dt);
        if (dt == 0) return current;
        Vector3 offset = current - target, push = (currentVelocity + offset * w) * dt;
        var step = target + (offset + push) * decay - current;
        float limit = maxSpeed * dt, length = step.magnitude;
        if (length > limit)
        {
            step = step * (limit / length);
            currentVelocity = step * (1 / dt);
        }
        else currentVelocity = (currentVelocity - push * w) * decay;
        return current + step;
    }

    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new(0, 0, 0, 1);

    static Quaternion Turn(float degrees, float ax, float ay, float az)
    {
        float half = degrees * MathF.PI / 360, s = MathF.Sin(half);
        return new(ax * s, ay * s, az * s, MathF.Cos(half));
    }

    // Turns about z first, then x, then y.
    public static Quaternion Euler(float x, float y, float z) => Turn(y, 0, 1, 0) * Turn(x, 1, 0, 0) * Turn(z, 0, 0, 1);

    public Vector3 eulerAngles
    {
        get
        {
            Vector3 f = this * new Vector3(0, 0, 1), r = this * new Vector3(1, 0, 0), u = this * new Vector3(0, 1, 0);
            return new(Degrees(MathF.Asin(-f.y)), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y)));
        }
    }

    static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;

    public static Quaternion operator *(Quaternion a, Quaternion b) => new(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var p = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
        return new(p.x, p.y, p.z);
    }
}

public class Rigidbody2D : Component
{
    public Vector2 force;
    /// <summary>
    /// Force only accumulates here and moves nothing, unlike Unity's physics.
    /// </summary>
    public void AddForce(Vector2 f) => force = new Vector2(force.x + f.x, force.y + f.y);
}

public class Animator : Behaviour
{
    public string played;
    public Dictionary<string, object> parameters = new();
    /// <summary>
    /// Only the last state name and the parameter values are kept, and no state machine runs,
    /// unlike Unity.
    /// </summary>
    public void Play(string stateName) => played = stateName;
    public void SetBool(string name, bool value) => parameters[name] = value;
    public void SetFloat(string name, float value) => parameters[name] = value;
}

public class AnimationClip : Object { }
public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public AudioClip clip, played;
    /// <summary>
    /// Records the clip, and no sound plays, unlike Unity.
    /// </summary>
    public void Play() => played = clip;
}

public class Collider2D : Behaviour
{
    public bool isTrigger;
    public float radius = .5f;
}

public class CircleCollider2D : Collider2D { }
public class PolygonCollider2D : Collider2D { }
public class Collision2D { public GameObject gameObject; }

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public enum KeyCode { Space, R, UpArrow, DownArrow, LeftArrow, RightArrow }

public static class Input
{
    public static HashSet<KeyCode> held = new();   // set by the host
    internal static HashSet<KeyCode> before = new();
    public static bool anyKey => held.Count > 0;
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);

    /// <summary>
    /// Axes jump straight to -1, 0 or 1 from the arrow keys, and any name other than Horizontal
    /// reads the vertical pair, while Unity eases axis values and throws for an unknown axis.
    /// </summary>
    public static float GetAxis(string axisName) => axisName == "Horizontal"
        ? Key(KeyCode.RightArrow) - Key(KeyCode.LeftArrow) : Key(KeyCode.UpArrow) - Key(KeyCode.DownArrow);

    static float Key(KeyCode key) => held.Contains(key) ? 1 : 0;
}

public static class Time { public static float deltaTime, time, timeScale = 1; }

public static class Random
{
    static readonly System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}
