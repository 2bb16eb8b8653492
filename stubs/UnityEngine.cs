// Stand-in for the Unity engine, which does not run here: only the members the project calls, each doing
// plainly what Unity's does; then the host's part: SendMessage, Set and Loop (Start, FixedUpdate, coroutines).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : System.Attribute { }

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0f);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1f) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    public static Color white => new(1f, 1f, 1f);
}

public static class Mathf
{
    public static float Lerp(float a, float b, float t) => a + (b - a) * System.Math.Clamp(t, 0f, 1f);
    public static float InverseLerp(float a, float b, float v) => a == b ? 0f : System.Math.Clamp((v - a) / (b - a), 0f, 1f);
}

public static class Random
{
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public static class Time { public static float fixedDeltaTime = 0.02f, time; }

public static class Debug { public static void Log(object message) => System.Console.WriteLine(message); }

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Object
{
    internal const BindingFlags k_all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    public string name;
    public static T FindObjectOfType<T>() where T : Object => Loop.s_objects.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    public static void Destroy(Object obj)
    {
        if (obj is GameObject g && Loop.s_objects.Remove(g)) foreach (var c in g.transform.children) Destroy(c.gameObject);
    }
}

public class AnimationClip : Object { }
public class AudioClip : Object { }

public class GameObject : Object
{
    internal List<Component> components = new();
    public Transform transform;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name, Transform parent = null)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        transform.parent = parent;
        parent?.children.Add(transform);
        Loop.s_objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component
    {
        var component = System.Activator.CreateInstance<T>();
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    // Calls a method by name on each component, as Unity does for Start, FixedUpdate and animation events.
    public void SendMessage(string method, params object[] args) => components.ToList().ForEach(c => c.Call(method, args));
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    internal void Call(string method, object[] args = null) => GetType().GetMethod(method, k_all)?.Invoke(this, args);
    public T GetComponentInChildren<T>() where T : class =>
        gameObject.components.OfType<T>().Concat(transform.children.Select(c => c.GetComponentInChildren<T>())).FirstOrDefault(c => c != null);
}

public class Transform : Component
{
    internal List<Transform> children = new();
    public Transform parent { get; internal set; }
    public Vector3 localPosition, localScale = new(1f, 1f, 1f);
    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value + parent.position * -1f;
    }
    public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
}

public class MonoBehaviour : Component
{
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => Loop.Resume(this, routine);
    public void StartCoroutine(string method) => StartCoroutine((IEnumerator)GetType().GetMethod(method, k_all).Invoke(this, null));
}

public class TextMesh : Component { public string text; public Color color = Color.white; }
public class SpriteRenderer : Component { public bool enabled = true; public Color color = Color.white; }
public class ParticleSystem : Component { public bool isPlaying; public void Play() => isPlaying = true; }

// The sound device's stand-in: it logs the clip it plays.
public class AudioSource : Component { public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name); }

// The host's part: the scene's objects and the player loop, stepped by the example and the tests.
public static class Loop
{
    internal static List<GameObject> s_objects = new();
    static List<(MonoBehaviour owner, IEnumerator routine, float wake)> s_routines = new();

    // Sets a field as a scene or prefab load does, private serialized ones included.
    public static T Set<T>(this T target, string field, object value) where T : Object
    {
        target.GetType().GetField(field, Object.k_all).SetValue(target, value);
        return target;
    }

    public static void Clear()
    {
        s_objects.Clear();
        s_routines.Clear();
    }

    public static void Step()
    {
        var behaviours = s_objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        foreach (var b in behaviours.Where(b => !b.started))
        {
            b.started = true;
            b.Call("Start");
        }
        behaviours.ForEach(b => b.Call("FixedUpdate"));
        Time.time += Time.fixedDeltaTime;
        foreach (var r in s_routines.Where(r => r.wake <= Time.time).ToList())
        {
            s_routines.Remove(r);
            if (s_objects.Contains(r.owner.gameObject)) Resume(r.owner, r.routine);
        }
    }

    // Runs a coroutine to its next yield and keeps it, unless it has ended, until its wait is over.
    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext()) s_routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
    }
}
