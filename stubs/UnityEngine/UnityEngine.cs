// A plain stand-in for the Unity engine, which cannot run here: what the game and the example call; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

// Unity's player loop: the host calls Frame once a frame with that frame's input.
public static class Host
{
    public static bool running = true;
    internal static List<GameObject> objects = new();
    static List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();
    static float now;

    public static void Frame(bool tap = false, KeyCode key = KeyCode.None)
    {
        Input.touches = tap ? new[] { new Touch { phase = TouchPhase.Began } } : new Touch[0];
        Input.key = key;
        objects.RemoveAll(o => o.dead);
        List<Component> live = objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
        foreach (Component c in live.Where(c => !c.started))
        {
            c.started = true;
            c.Send("Start");
        }
        live.ForEach(c => c.Send("FixedUpdate"));
        foreach (Rigidbody2D rb in live.OfType<Rigidbody2D>())
        {
            // Only velocity moves a body here; no gravity is added, unlike Unity, where a
            // Rigidbody2D falls under gravity by default.
            rb.transform.position += rb.velocity * Time.deltaTime;
        }
        List<Collider2D> colliders = live.OfType<Collider2D>().ToList();
        var overlaps = colliders.SelectMany(a => colliders.Where(b => a != b && a.Overlaps(b)).Select(b => (a, b))).ToHashSet();
        // Any two overlapping colliders raise OnTriggerEnter2D once, on both objects, with no
        // trigger flag or Rigidbody2D needed, unlike Unity.
        foreach ((Collider2D a, Collider2D b) in overlaps.Except(touching))
        {
            a.gameObject.components.ForEach(c => c.Send("OnTriggerEnter2D", b));
        }
        touching = overlaps;
        live.ForEach(c => c.Send("Update"));
        now += Time.deltaTime;
        foreach (var r in routines.Where(r => r.due <= now).ToList())
        {
            routines.Remove(r);
            Step(r.owner, r.routine);
        }
    }

    // Runs a coroutine to its next yield, and waits for it there.
    internal static void Step(MonoBehaviour owner, IEnumerator routine)
    {
        if (owner != null && routine.MoveNext())
        {
            routines.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    // Ends everything, kept objects too, so that a new game can be laid.
    public static void Reset()
    {
        objects.ForEach(o => o.dead = true);
        routines.Clear();
        running = true;
    }
}

public class Object
{
    internal virtual bool dead { get; set; }

    // As in Unity, a destroyed object compares equal to null.
    static Object Live(Object o) => o is null || o.dead ? null : o;
    public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// The rotation is ignored here, unlike Unity, which applies it to the copy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector2 position, Quaternion rotation)
    {
        GameObject copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.position = position;
        original.components.ForEach(c => copy.Add((Component)c.MemberwiseClone()));
        return copy;
    }

    /// <summary>
    /// The object counts as null at once and leaves Host.objects at the next Frame, whereas Unity
    /// destroys it only after the current Update loop.
    /// </summary>
    public static void Destroy(GameObject obj) => obj.dead = true;
    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() => Host.objects.Where(o => !o.dead && o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();
}

public class GameObject : Object
{
    public string name;
    public string tag;
    public bool activeSelf = true;
    public Transform transform;
    internal bool kept;
    internal List<Component> components = new();

    // An asset (a prefab) is not in the scene: it is not updated, found or collided with.
    public GameObject(string name, bool asset = false)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        if (!asset)
        {
            Host.objects.Add(this);
        }
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
    public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => !o.dead && o.activeSelf && o.name == name);

    internal Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        component.Send("Awake");
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    internal bool started;
    internal override bool dead => gameObject.dead;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    // Messages are found by name, private ones too, as Unity does.
    internal void Send(string message, params object[] args)
    {
        if (!dead)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Host.Step(this, routine);
}

public class Transform : Component
{
    public Transform parent;
    public Vector2 localPosition;

    public Vector2 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public void Translate(Vector2 translation) => localPosition += translation;
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static Vector2 zero => new Vector2(0, 0);
    public static Vector2 right => new Vector2(1, 0);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
}

public struct Quaternion
{
    public static Quaternion identity;
}

public struct Bounds
{
    public Vector2 size;
}

public class Renderer : Component
{
    public Bounds bounds;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
}

// A box centred on its transform.
public class Collider2D : Component
{
    public Vector2 size;

    internal bool Overlaps(Collider2D other)
    {
        Vector2 d = transform.position - other.transform.position;
        return Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y;
    }
}

// No picture or sound here: a trigger or a sound is one log line.
public class Animator : Component
{
    public void SetTrigger(string name) => Debug.Log(gameObject.name + ": " + name);
}

public class AudioSource : Component
{
    public string clip;
    public void Play() => Debug.Log(gameObject.name + " plays " + clip);
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Time
{
    /// <summary>
    /// A fixed 0.02 s every frame, unlike Unity, where deltaTime varies from frame to frame.
    /// </summary>
    public static float fixedDeltaTime = 0.02f, deltaTime = fixedDeltaTime;
}

public struct Touch
{
    public TouchPhase phase;
}

public enum TouchPhase { Began }
public enum KeyCode { None, Escape }
public enum RuntimePlatform { Android }

public static class Input
{
    public static Touch[] touches = new Touch[0];
    internal static KeyCode key;
    public static int touchCount => touches.Length;
    public static bool GetKeyDown(KeyCode code) => code == key;
}

public static class Application
{
    static string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/wallgame";

    public static string persistentDataPath
    {
        get => Directory.CreateDirectory(path).FullName;
        set => path = value;
    }

    /// <summary>
    /// Always Android here, unlike Unity, which reports the platform the player runs on.
    /// </summary>
    public static RuntimePlatform platform => RuntimePlatform.Android;
    public static void Quit() => Host.running = false;
}

public static class JsonUtility
{
    static JsonSerializerOptions fields = new() { IncludeFields = true };

    public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), fields);

    public static T FromJson<T>(string json)
    {
        try
        {
            return JsonSerializer.Deserialize<T>(json, fields);
        }
        catch (JsonException e)
        {
            throw new ArgumentException(e.Message);
        }
    }
}

public static class Random
{
    static System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}
