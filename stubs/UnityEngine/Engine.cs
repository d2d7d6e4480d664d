// Stand-in for the Unity engine: the frame loop, scene loading, input and time, with only the members
// that the game's scripts call, and what the host needs to register scenes, run frames and list objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    internal class Invocation { public MonoBehaviour target; public string method; public float at, rate; }

    internal static List<GameObject> s_Objects = new();
    internal static List<GameObject> s_Doomed = new();
    internal static List<Invocation> s_Invokes = new();
    internal static bool s_Quiet;
    internal static string s_NextScene;
    static Dictionary<string, Action> s_Scenes = new();
    static HashSet<(BoxCollider2D, BoxCollider2D)> s_Contacts = new();

    public static string SceneName { get; private set; }

    // The shown scene's objects: active, under active parents.
    public static GameObject[] Objects => s_Objects.Where(go => go.Live).ToArray();

    public static void AddScene(string name, Action build) => s_Scenes[name] = build;

    internal static bool HasScene(string name) => s_Scenes.ContainsKey(name);

    // A prefab: an object kept out of the scene, that only Instantiate brings into it.
    public static GameObject Prefab(string name) => Unlist(new GameObject(name));

    // Throws away every object, the kept ones too, and builds the scene from time 0.
    public static void Start(string scene)
    {
        s_Objects.ToList().ForEach(Kill);
        s_Invokes.Clear();
        s_Contacts.Clear();
        Time.time = 0.0f;
        Input.s_Held.Clear();
        Load(scene);
    }

    public static void Frame(float deltaTime, IEnumerable<KeyCode> keys)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        Input.s_Before = Input.s_Held;
        Input.s_Held = new HashSet<KeyCode>(keys);

        Each(behaviour => { if (!behaviour.m_Started) { behaviour.m_Started = true; Call(behaviour, "Start"); } });
        Each(behaviour => { if (behaviour.m_Started) Call(behaviour, "FixedUpdate"); });
        Triggers();
        Each(behaviour => { if (behaviour.m_Started) Call(behaviour, "Update"); });

        foreach (Invocation invocation in s_Invokes.ToArray())
        {
            if (!invocation.target) { s_Invokes.Remove(invocation); continue; }
            if (invocation.at > Time.time || !invocation.target.enabled || !invocation.target.gameObject.Live) continue;
            if (invocation.rate > 0.0f) invocation.at += invocation.rate;
            else s_Invokes.Remove(invocation);
            Call(invocation.target, invocation.method);
        }

        s_Doomed.ForEach(Kill);
        s_Doomed.Clear();
        if (s_NextScene == null) return;
        s_Objects.Where(go => go.transform.parent == null && !go.m_Kept).ToList().ForEach(Kill);
        s_Contacts.Clear();
        Load(s_NextScene);
    }

    static void Load(string scene)
    {
        s_Quiet = true;
        s_Scenes[scene]();
        s_Quiet = false;
        SceneName = scene;
        s_NextScene = null;
        s_Objects.Where(go => go.transform.parent == null).ToList().ForEach(Wake);
    }

    // The enabled scripts of active objects, one at a time.
    static void Each(Action<Behaviour> message)
    {
        foreach (GameObject go in s_Objects.ToArray())
            foreach (Behaviour behaviour in go.m_Components.OfType<Behaviour>().ToArray())
                if (go.Live && behaviour.enabled) message(behaviour);
    }

    // OnTriggerEnter2D to both objects when two colliders, one a trigger, come to overlap.
    static void Triggers()
    {
        BoxCollider2D[] colliders = Objects.SelectMany(go => go.m_Components.OfType<BoxCollider2D>()).Where(box => box.enabled).ToArray();
        for (int i = 0; i < colliders.Length; ++i)
            for (int j = i + 1; j < colliders.Length; ++j)
            {
                BoxCollider2D a = colliders[i], b = colliders[j];
                Vector3 p = a.transform.position, q = b.transform.position;
                bool touch = (a.isTrigger || b.isTrigger)
                    && Math.Abs(p.x - q.x) * 2.0f < a.size.x + b.size.x && Math.Abs(p.y - q.y) * 2.0f < a.size.y + b.size.y;
                if (!touch) s_Contacts.Remove((a, b));
                else if (s_Contacts.Add((a, b)))
                {
                    a.gameObject.SendMessage("OnTriggerEnter2D", b);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a);
                }
            }
    }

    // Awake, once, for the scripts of an object that is active in the scene, and of its active children.
    internal static void Wake(GameObject go)
    {
        if (!go.Live) return;
        foreach (Behaviour behaviour in go.m_Components.OfType<Behaviour>().Where(behaviour => !behaviour.m_Awake).ToArray())
        {
            behaviour.m_Awake = true;
            Call(behaviour, "Awake");
        }
        go.transform.m_Children.Select(child => child.gameObject).ToList().ForEach(Wake);
    }

    // A script's method by name; what it throws is logged and the frame goes on, as in Unity.
    internal static void Call(Behaviour target, string method, object value = null)
    {
        MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        try { info?.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { value }); }
        catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
    }

    internal static GameObject Unlist(GameObject go)
    {
        foreach (GameObject part in go.transform.Tree())
        {
            part.m_InScene = false;
            s_Objects.Remove(part);
        }
        return go;
    }

    static void Kill(GameObject go)
    {
        go.transform.parent?.m_Children.Remove(go.transform);
        foreach (GameObject part in Unlist(go).transform.Tree())
        {
            part.m_Destroyed = true;
            part.m_Components.ForEach(component => component.m_Destroyed = true);
        }
    }
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
}

public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Return }

public static class Input
{
    internal static HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Before = new();

    public static bool GetKey(KeyCode key) => s_Held.Contains(key);

    // True only in the first frame that the key is held.
    public static bool GetKeyDown(KeyCode key) => s_Held.Contains(key) && !s_Before.Contains(key);

    public static bool anyKeyDown => s_Held.Any(key => !s_Before.Contains(key));
}

public static class Resources
{
    // The file of that name in the Resources folder beside the program, else null.
    public static T Load<T>(string path) where T : Object, new()
    {
        string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        return Directory.Exists(folder) && Directory.EnumerateFiles(folder, path + ".*").Any() ? new T { name = path } : null;
    }
}

public static class Random
{
    static System.Random s_Random = new System.Random();

    // The upper bound is excluded.
    public static int Range(int min, int max) => s_Random.Next(min, max);
}

public static class Mathf
{
    // Goes from 0 up to length and back down as t grows.
    public static float PingPong(float t, float length)
    {
        t %= 2.0f * length;
        return t > length ? 2.0f * length - t : t;
    }
}
