// Stand-in for the Unity engine: the members that src/, example/ and tests/ call, and its loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public enum KeyCode { Escape, N }
public enum PlayMode { StopAll }

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x; this.y = y; this.z = z;
    }

    public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
    public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        N.Vector3 way = target - current;
        float length = way.Length();
        return length <= maxDistanceDelta ? target : (N.Vector3)current + way * (maxDistanceDelta / length);
    }

    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Quaternion
{
    private N.Quaternion value;

    public static Quaternion identity => new Quaternion { value = N.Quaternion.Identity };

    // The engine's +z is forward; CreateWorld's is -z.
    public static Quaternion LookRotation(Vector3 forward) => new Quaternion
    {
        value = N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(N.Vector3.Zero, -(N.Vector3)forward, N.Vector3.UnitY))
    };

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion { value = N.Quaternion.Slerp(a.value, b.value, t) };
    public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.value);
}

public struct Rect(float x, float y, float width, float height)
{
    public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
}

public class Object
{
    public string name;

    /// <summary>
    /// This truth test checks only for null; Unity also counts a destroyed object as false.
    /// </summary>
    public static implicit operator bool(Object o) => o != null;
}

public class Texture : Object { }
public class Texture2D : Texture { }
public class AudioClip : Object { }
public class AnimationClip : Object { }
public class GUIStyle : Object { }

public class GUISkin : Object
{
    public GUIStyle[] customStyles;
}

public class GameObject : Object
{
    public string tag;
    public readonly Transform transform;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public AudioSource audio => GetComponent<AudioSource>();
    public bool activeSelf { get; private set; } = true;

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// A tag that matches nothing gives null in this stub, unlike Unity, which throws for a tag
    /// that is not defined.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.Find(o => o.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;
    public Rigidbody rigidbody => GetComponent<Rigidbody>();
    public Animation animation => GetComponent<Animation>();
    public Collider collider => GetComponent<Collider>();

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
}

public class Rigidbody : Component
{
    public Vector3 position => transform.position;
}

public class Collider : Component { }

public class AudioSource : Component
{
    /// <summary>
    /// It only prints a line and loads no sound, unlike Unity.
    /// </summary>
    public void Play() => Console.WriteLine(gameObject.name + " plays");
    public void Stop() => Console.WriteLine(gameObject.name + " stops");
}

public class Animation : Component
{
    public string playing;

    /// <summary>
    /// The mode is ignored and the clip is only recorded by name, unlike Unity.
    /// </summary>
    public void Play(string animation, PlayMode mode) => playing = animation;
}

public class Behaviour : Component
{
    public bool enabled = true;
    internal bool started;
}

public class MonoBehaviour : Behaviour
{
    public static void print(object message) => Console.WriteLine(message);
}

public static class Time
{
    public static int frameCount;
    /// <summary>
    /// The frame time is fixed here, unlike Unity, where it changes every frame.
    /// </summary>
    public static float deltaTime = 1 / 60f;
    public static float time => frameCount * deltaTime;
}

public static class Screen
{
    public static int width = 800, height = 480;
}

public static class Input
{
    internal static KeyCode? key, last;

    public static bool GetKey(KeyCode code) => key == code;
    /// <summary>
    /// This is the same test as GetKey, unlike Unity, which is true only on the first frame of a
    /// press. Because each Frame holds a key for one frame, the results match.
    /// </summary>
    public static bool GetKeyDown(KeyCode code) => key == code;
    public static bool GetKeyUp(KeyCode code) => last == code && key != code;
}

public static class GUI
{
    public static readonly List<string> drawn = new();
    internal static Vector3? click;

    public static void DrawTexture(Rect position, Texture image) => drawn.Add(image.name);

    public static bool Button(Rect position, string text, GUIStyle style)
    {
        drawn.Add(style.name);
        return click.HasValue && position.Contains(click.Value);
    }

    // One OnGUI pass a frame: a click is a press held for that frame.
    public static bool RepeatButton(Rect position, string text, GUIStyle style) => Button(position, text, style);
}

public static class Application
{
    public static int loadedLevel;
    internal static int? next;

    public static void LoadLevel(int index) => next = index;
    public static void OpenURL(string url) => Console.WriteLine("open " + url);

    public static void Quit()
    {
        Console.WriteLine("quit");
        Engine.running = false;
    }
}

public static class Physics
{
    private static readonly HashSet<(Collider, Collider)> ignored = new();

    public static void IgnoreCollision(Collider a, Collider b) => ignored.Add((a, b));
    public static bool GetIgnoreCollision(Collider a, Collider b) => ignored.Contains((a, b)) || ignored.Contains((b, a));
}

// The engine's own part: the scene, the host's level builders and the frame loop.
public static class Engine
{
    public static Action[] levels;
    public static bool running = true;
    internal static readonly List<GameObject> scene = new();

    public static void Load(int level)
    {
        scene.Clear();
        Application.loadedLevel = level;
        levels[level]();
    }

    public static void Frame(KeyCode? key = null, Vector3? click = null)
    {
        (Input.last, Input.key) = (Input.key, key);
        GUI.click = click;
        GUI.drawn.Clear();
        var behaviours = scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        foreach (var fresh in behaviours.Where(b => !b.started))
        {
            fresh.started = true;
            // Awake and Start run for every new behaviour, even a disabled one or one on an
            // inactive object. Unity skips both on inactive objects and skips Start for disabled
            // scripts.
            Call(fresh, "Awake");
            Call(fresh, "Start");
        }
        foreach (var message in new[] { "Update", "OnGUI" })
        {
            foreach (var behaviour in behaviours.Where(b => b.enabled && b.gameObject.activeSelf))
            {
                Call(behaviour, message);
            }
        }
        Time.frameCount++;
        if (Application.next.HasValue)
        {
            Load(Application.next.Value);
            Application.next = null;
        }
    }

    private static void Call(MonoBehaviour behaviour, string message) =>
        behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
}
