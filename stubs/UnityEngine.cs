// Stand-in for the Unity engine and its host: only what the project calls, done plainly.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : System.Attribute { }

public record struct Vector2(float x, float y) { public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0f); }

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public record struct Color(float r, float g, float b, float a = 1f) { public static Color white => new(1f, 1f, 1f); }

public static class Mathf
{
    public static float Lerp(float a, float b, float t) => a + (b - a) * System.Math.Clamp(t, 0f, 1f);
    public static float InverseLerp(float a, float b, float v) => a == b ? 0f : System.Math.Clamp((v - a) / (b - a), 0f, 1f);
}

/// <summary>
/// The result never reaches max, unlike Unity's float Range, which includes it.
/// </summary>
public static class Random { public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min); }
public static class Time { public static float fixedDeltaTime = 0.02f, time; }
public static class Debug { public static void Log(object message) => System.Console.WriteLine(message); }
public record WaitForSeconds(float seconds);

public class Object
{
    internal const BindingFlags k_all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    public string name;
    public static T FindObjectOfType<T>() where T : Object => Loop.s_objects.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    /// <summary>
    /// Removes only a GameObject, and does so at once; a component passed here stays. Unity also
    /// destroys components and defers destruction to the end of the frame.
    /// </summary>
    public static void Destroy(Object obj) => Loop.s_objects.Remove(obj as GameObject);
}

public class AnimationClip : Object { }
public class AudioClip : Object { }

public class GameObject : Object
{
    internal List<Component> components = new();
    public Transform transform;
    public bool activeSelf = true;

    public GameObject(string name, Transform parent = null)
    {
        this.name = name;
        (transform = AddComponent<Transform>()).parent = parent;
        parent?.children.Add(transform);
        Loop.s_objects.Add(this);
    }

    /// <summary>
    /// Only sets the flag, unlike Unity: Step still calls Start and FixedUpdate on inactive
    /// objects, and the finders still return them.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public void SendMessage(string method, params object[] args) => components.ToList().ForEach(c => c.Call(method, args));
    public T AddComponent<T>() where T : Component
    {
        var component = System.Activator.CreateInstance<T>();
        component.gameObject = this;
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    internal object Call(string method, object[] args = null) => GetType().GetMethod(method, k_all)?.Invoke(this, args);
    public T GetComponentInChildren<T>() where T : class =>
        gameObject.components.OfType<T>().Concat(transform.children.Select(c => c.GetComponentInChildren<T>())).FirstOrDefault(c => c != null);
}

public class Transform : Component
{
    internal List<Transform> children = new();
    public Transform parent;
    public Vector3 localPosition, localScale = new(1f, 1f, 1f);
    /// <summary>
    /// Unlike Unity, the world position here is just the local position, ignoring the parent.
    /// </summary>
    public Vector3 position { get => localPosition; set => localPosition = value; }
    public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
}

public class MonoBehaviour : Component
{
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => Loop.Resume(this, routine);
    public void StartCoroutine(string method) => StartCoroutine((IEnumerator)Call(method));
}

public class TextMesh : Component { public string text; public Color color = Color.white; }
public class SpriteRenderer : Component { public bool enabled = true; public Color color = Color.white; }
public class ParticleSystem : Component { public bool isPlaying; public void Play() => isPlaying = true; }
public class AudioSource : Component { public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name); }

// The host's part: the scene, Set as a scene load does, and the player loop.
public static class Loop
{
    internal static List<GameObject> s_objects = new();
    static List<(MonoBehaviour owner, IEnumerator routine, float wake)> s_routines = new();

    public static T Set<T>(this T target, string field, object value) where T : Object
    {
        target.GetType().GetField(field, Object.k_all).SetValue(target, value);
        return target;
    }

    public static void Clear() => (s_objects, s_routines) = (new(), new());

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
            if (s_routines.Remove(r)) Resume(r.owner, r.routine);
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext()) s_routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
    }
}
