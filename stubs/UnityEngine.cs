// A plain stand-in for the Unity engine: the members that src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => default;
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 forward => new(0, 0, 1);
    public float magnitude => MathF.Sqrt(Dot(this, this));
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

// A rotation is held as the direction it faces; it never rolls.
public struct Quaternion
{
    public Vector3 forward;
    public static Quaternion identity => new() { forward = Vector3.forward };
    public Vector3 right => new Vector3(forward.z, 0, -forward.x).normalized;
    public Vector3 up => new Vector3(-forward.x * forward.y, 1 - forward.y * forward.y, -forward.z * forward.y).normalized;
}

public struct Ray
{
    public Vector3 origin, direction;
    public Vector3 GetPoint(float distance) => origin + direction * distance;
}

public struct Plane(Vector3 normal, Vector3 point)
{
    public bool Raycast(Ray ray, out float enter)
    {
        // A ray parallel to the plane leaves enter infinite or NaN here, where Unity sets it to
        // zero.
        enter = Vector3.Dot(point - ray.origin, normal) / Vector3.Dot(normal, ray.direction);
        return float.IsFinite(enter) && enter > 0;
    }
}

/// <summary>
/// Each frame adds a fixed 0.02 s here, while Unity's frame time varies.
/// </summary>
public static class Time { public static float time, deltaTime = 0.02f, fixedDeltaTime = 0.02f; }

public static class Input
{
    public static float horizontal, vertical;
    public static Vector3 mousePosition;
    public static bool leftButton;
    /// <summary>
    /// Any name other than "Horizontal" reads vertical here; Unity throws for an axis that is not
    /// set up.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? horizontal : vertical;
    public static bool GetMouseButton(int button) => button == 0 && leftButton;
}

/// <summary>
/// Max is never returned here, while Unity's float Range can return it.
/// </summary>
public static class Random { public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min); }

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public class Object
{
    internal float destroyAt = float.MaxValue;

    // A destroyed object equals null.
    static bool Gone(Object o) => o is null || !GameObject.scene.Contains((o as Component)?.gameObject ?? (GameObject)o);
    public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The copy is always active here, unlike Unity, whose clone keeps the original's active
        // state.
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        copy.components.ForEach(c => c.gameObject = copy);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    // The earliest time asked wins; the object goes at that frame's end.
    public static void Destroy(Object obj, float t = 0) => obj.destroyAt = Math.Min(obj.destroyAt, Time.time + t);

    public static T[] FindObjectsOfType<T>() => GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    internal static List<GameObject> scene = new();
    internal List<Component> components = new();
    public string name, tag = "Untagged";
    public bool activeSelf = true;

    public GameObject(string name) { this.name = name; AddComponent<Transform>(); scene.Add(this); }

    public Transform transform => GetComponent<Transform>();
    public T AddComponent<T>() where T : Component, new() { components.Add(new T { gameObject = this }); return (T)components[^1]; }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;
    public static GameObject Find(string name) => scene.FirstOrDefault(g => g.activeSelf && g.name == name);
    public static GameObject FindWithTag(string tag) => scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;

    public void Translate(Vector3 translation) =>
        position = position + rotation.right * translation.x + rotation.up * translation.y + rotation.forward * translation.z;

    public void LookAt(Vector3 worldPosition)
    {
        var direction = (worldPosition - position).normalized;
        if (direction.magnitude > 0) rotation.forward = direction;
    }
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        var at = Time.time + time;
        PlayerLoop.invokes.Add(() => { if (at <= Time.time && this != null) { at += repeatRate; PlayerLoop.Send(this, methodName); } });
    }
}

public class Animator : Component { public string state; public void Play(string stateName) => state = stateName; }

// A sphere around the object.
public class Collider : Component { public float radius = 0.5f; }

// Sees a fixed 800 x 600 screen, y up, through a 90 degree field of view.
public class Camera : Component
{
    public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

    public Ray ScreenPointToRay(Vector3 pos)
    {
        var r = transform.rotation;
        return new Ray { origin = transform.position, direction = (r.forward + r.right * ((pos.x - 400) / 300) + r.up * ((pos.y - 300) / 300)).normalized };
    }
}

public static class PlayerLoop
{
    static int frames;
    internal static List<Action> invokes = new();

    /// <summary>
    /// Only non-public methods are found here, so a public Update or Start is never called, unlike
    /// Unity.
    /// </summary>
    internal static void Send(MonoBehaviour target, string message, params object[] args) =>
        target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(target, args);

    public static void Reset()
    {
        GameObject.scene.Clear();
        invokes.Clear();
        Time.time = frames = 0;
    }

    public static void Frame()
    {
        var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (var b in behaviours.Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
        foreach (var b in behaviours) Send(b, "FixedUpdate");
        var colliders = Object.FindObjectsOfType<Collider>();
        // OnTriggerEnter is sent on every frame the spheres overlap, not once on entry as in
        // Unity.
        foreach (var a in colliders)
            foreach (var other in colliders)
                if (a != other && (a.transform.position - other.transform.position).magnitude < a.radius + other.radius)
                    foreach (var b in a.gameObject.components.OfType<MonoBehaviour>()) Send(b, "OnTriggerEnter", other);
        foreach (var b in behaviours) Send(b, "Update");
        foreach (var invoke in invokes.ToArray()) invoke();
        foreach (var b in behaviours) Send(b, "LateUpdate");
        Time.time = ++frames * Time.deltaTime;
        // A component passed to Destroy stays here; Unity removes just that component.
        GameObject.scene.RemoveAll(g => g.destroyAt <= Time.time);
    }
}
