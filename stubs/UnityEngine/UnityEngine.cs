// A plain stand-in of the Unity engine, not the engine: only the members that the game scripts,
// the example and the tests call. Engine plays the host's part: it keeps the scene and runs one
// frame at a time with Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine;

// The host: the scene's objects, the running coroutines, and one frame of callbacks, physics and triggers.
public static class Engine
{
    public static List<GameObject> objects = new();
    // Animation triggers as "object trigger" and sounds as "sound clip", in the order fired.
    public static List<string> log = new();
    internal static List<Coroutine> routines = new();
    internal static List<Object> doomed = new();
    static HashSet<(CapsuleCollider, CapsuleCollider)> contacts = new();

    internal static void clear()
    {
        objects.Clear();
        routines.Clear();
        doomed.Clear();
        contacts.Clear();
    }

    static void send(GameObject target, string message, object argument) =>
        target.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.send(message, argument));

    public static void Step(float dt)
    {
        Time.deltaTime = dt;
        Time.time += dt;
        var active = objects.Where(g => g.activeSelf).ToList();
        var live = active.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        foreach (var b in live.Where(b => !b.started))
        {
            b.started = true;
            b.send("Start");
        }
        live.ForEach(b => b.send("Update"));
        // Unlike Unity, coroutines of inactive objects keep running here. FixedUpdate also runs
        // once per step, after Update and the coroutines, instead of on its own fixed timestep.
        routines.Where(c => c.wake <= Time.time).ToList().ForEach(c => c.resume());
        live.ForEach(b => b.send("FixedUpdate"));
        foreach (var body in active.SelectMany(g => g.components.OfType<Rigidbody>()))
        {
            // No gravity is applied, unlike a Unity Rigidbody with default settings.
            body.velocity = body.velocity + body.pending;
            body.pending = Vector3.zero;
            body.transform.position = body.transform.position + body.velocity * dt;
        }
        foreach (var agent in active.SelectMany(g => g.components.OfType<NavMeshAgent>()))
        {
            if (agent.destination is Vector3 target)
            {
                var way = target - agent.transform.position;
                float step = agent.speed * dt, left = way.magnitude;
                agent.transform.position = left <= step ? target : agent.transform.position + way * (step / left);
            }
        }
        // A trigger contact begins when two colliders come closer than their radii together.
        var colliders = active.SelectMany(g => g.components.OfType<CapsuleCollider>()).ToList();
        var touching = new HashSet<(CapsuleCollider, CapsuleCollider)>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                var (a, b) = (colliders[i], colliders[j]);
                // Contact uses only the distance between centres, ignoring capsule height, and
                // only enter events are sent. No Rigidbody is needed here, whereas Unity needs one
                // on either collider to report a trigger.
                if ((a.isTrigger || b.isTrigger) && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                {
                    touching.Add((a, b));
                    if (!contacts.Contains((a, b)))
                    {
                        send(a.gameObject, "OnTriggerEnter", b);
                        send(b.gameObject, "OnTriggerEnter", a);
                    }
                }
            }
        }
        contacts = touching;
        foreach (var o in doomed)
        {
            objects.Remove(o as GameObject);
            (o as Component)?.gameObject.components.Remove(o as Component);
            routines.RemoveAll(c => c.owner == o || c.owner.gameObject == o);
        }
        doomed.Clear();
    }
}

public class Object
{
    public string name;

    // Takes effect at the end of the frame.
    public static void Destroy(Object obj) => Engine.doomed.Add(obj);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The copy is always active, unlike Unity, which copies the original's active state. A
        // script copied after its Start keeps started set and gets no Start.
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (var c in original.components)
        {
            copy.add(c.copy());
        }
        return copy;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform = new Transform();
    public bool activeSelf { get; private set; } = true;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        Engine.objects.Add(this);
    }

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeSelf && g.name == name);

    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new() => (T)add(new T());

    /// <summary>
    /// Awake is sent even to a component on an inactive object, where Unity waits until the object
    /// becomes active.
    /// </summary>
    internal Component add(Component c)
    {
        c.gameObject = this;
        components.Add(c);
        (c as MonoBehaviour)?.send("Awake");
        return c;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component copy() => (Component)MemberwiseClone();
}

public class MonoBehaviour : Component
{
    internal bool started;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var c = new Coroutine { owner = this, routine = routine };
        Engine.routines.Add(c);
        c.resume();
        return c;
    }

    // Calls the script's own method of that name, public or private, as the engine does.
    internal void send(string message, params object[] args)
    {
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}

public class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal float wake;

    internal void resume()
    {
        if (!routine.MoveNext())
        {
            Engine.routines.Remove(this);
            return;
        }
        wake = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Transform
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 forward => rotation * Vector3.forward;

    // Moves along the object's own axes.
    public void Translate(Vector3 translation) => position = position + rotation * translation;

    public void LookAt(Transform target) => LookAt(target.position);

    public void LookAt(Vector3 worldPosition)
    {
        if (worldPosition != position)
        {
            rotation = Quaternion.LookRotation(worldPosition - position);
        }
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 back => new Vector3(0, 0, -1);
    public static Vector3 right => new Vector3(1, 0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    /// <summary>
    /// Exact comparison, where Unity's == counts nearly equal vectors as equal.
    /// </summary>
    public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    // Turns about y, then about x, so that forward points along the vector; no roll.
    public static Quaternion LookRotation(Vector3 forward)
    {
        float yaw = MathF.Atan2(forward.x, forward.z) / 2, pitch = MathF.Asin(-forward.y / forward.magnitude) / 2;
        return new Quaternion(MathF.Cos(yaw) * MathF.Sin(pitch), MathF.Sin(yaw) * MathF.Cos(pitch),
            -MathF.Sin(yaw) * MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
        t = Math.Clamp(t, 0, 1);
        float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1;
        float angle = MathF.Acos(MathF.Min(dot * sign, 1)), sin = MathF.Sin(angle);
        float wa = sin < 1e-5f ? 1 - t : MathF.Sin((1 - t) * angle) / sin;
        float wb = (sin < 1e-5f ? t : MathF.Sin(t * angle) / sin) * sign;
        return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = cross(u, v) * 2;
        return v + t * q.w + cross(u, t);
    }

    static Vector3 cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
}

public static class Time
{
    public static float deltaTime, time;
}

public static class Input
{
    // Set by the example and the tests: button held, button up this frame, mouse movement.
    public static bool held, released;
    public static float mousex, mousey;

    /// <summary>
    /// The button argument is ignored: every button reads the same flags.
    /// </summary>
    public static bool GetMouseButton(int button) => held;
    public static bool GetMouseButtonUp(int button) => released;
    public static float GetAxis(string axisName) => axisName == "Mouse X" ? mousex : axisName == "Mouse Y" ? mousey : 0;
}

public static class PlayerPrefs
{
    /// <summary>
    /// Kept only in memory for the process, unlike Unity, which saves prefs across runs.
    /// </summary>
    static Dictionary<string, int> ints = new();

    public static int GetInt(string key) => ints.GetValueOrDefault(key);

    public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Random
{
    static System.Random source = new System.Random();

    public static int Range(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);
}

public enum ForceMode
{
    VelocityChange
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    internal Vector3 pending;

    // Added to the velocity at the frame's physics step.
    public void AddForce(Vector3 force, ForceMode mode) => pending = pending + force;
}

public class Collider : Component
{
    public bool isTrigger;
}

public class CapsuleCollider : Collider
{
    public float radius = 0.5f;
}

public class Animator : Component
{
    public void SetTrigger(string name) => Engine.log.Add(gameObject.name + " " + name);
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => Engine.log.Add("sound " + clip.name);
}
