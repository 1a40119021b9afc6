// A stand-in for the Unity engine's scene loading, and the frame loop that the host (example/) runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static Dictionary<string, Func<GameObject[]>> builders = new();
    public static string scene;
    public static List<GameObject> objects = new();
    internal static List<Repeat> repeats = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();
    static string next;

    public static void LoadScene(string sceneName) => next = sceneName;

    internal static List<GameObject> Live() => objects.Where(o => o.live).ToList();

    // One frame of 0.02 s of scaled time; a scene asked for is loaded after it.
    public static void Frame()
    {
        Time.deltaTime = .02f * Time.timeScale;
        Time.time += Time.deltaTime;
        // Disabled behaviours get Start here too, while Unity waits until a behaviour is enabled.
        foreach (var b in Behaviours().Where(b => !b.started).ToList())
        {
            b.started = true;
            b.Send("Start");
        }
        if (Time.timeScale > 0)
        {
            Each("FixedUpdate");
            Overlaps();
        }
        Each("Update");
        foreach (var r in repeats.Where(r => r.next <= Time.time && r.target.gameObject.live).ToList())
        {
            r.next += r.rate;
            r.target.Send(r.method);
        }
        Each("LateUpdate");
        objects.RemoveAll(o => o.dieAt <= Time.time);
        Input.before = new(Input.held);
        if (next == null) return;
        scene = next;
        next = null;
        objects = builders[scene]().ToList();
        repeats.Clear();
        touching.Clear();
    }

    static IEnumerable<MonoBehaviour> Behaviours() => Live().SelectMany(o => o.GetComponents<MonoBehaviour>());

    static void Each(string message)
    {
        foreach (var b in Behaviours().ToList())
            if (b.started && b.enabled && b.gameObject.live) b.Send(message);
    }

    // Enabled colliders (circles) that begin to overlap.
    static void Overlaps()
    {
        var colliders = Live().SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
        HashSet<(Collider2D, Collider2D)> now = new();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                Vector2 d = a.transform.position - b.transform.position;
                // Every collider, polygons included, is treated as a circle of its radius here,
                // and no Rigidbody2D is needed, unlike Unity.
                if (d.x * d.x + d.y * d.y >= (a.radius + b.radius) * (a.radius + b.radius)) continue;
                now.Add((a, b));
                if (touching.Contains((a, b))) continue;
                bool trigger = a.isTrigger || b.isTrigger;
                foreach (var (x, y) in new[] { (a, b), (b, a) })
                    x.gameObject.Send(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? y : new Collision2D { gameObject = y.gameObject });
            }
        touching = now;
    }
}
