// Stand-in for the Unity engine: the values and components that the game's scripts and the example host use,
// with only the members that they call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1.0f) { this.r = r; this.g = g; this.b = b; this.a = a; }

    // t is clamped to 0..1.
    public static Color Lerp(Color from, Color to, float t)
    {
        t = System.Math.Clamp(t, 0.0f, 1.0f);
        return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
    }

    public static Color red => new Color(1, 0, 0);
    public static Color green => new Color(0, 1, 0);
    public static Color blue => new Color(0, 0, 1);
    public static Color yellow => new Color(1, 1, 0);
    public static Color cyan => new Color(0, 1, 1);
    public static Color white => new Color(1, 1, 1);
    public static Color gray => new Color(0.5f, 0.5f, 0.5f);
    public static Color black => new Color(0, 0, 0);

    public override string ToString() => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
}

public class Animator : Behaviour
{
    // Animation events, the clip's asset data: a time after the animator starts, and the method then sent to the object's scripts.
    public List<(float time, string functionName)> events = new();

    Dictionary<string, bool> m_Bools = new();
    float m_Time;

    public void SetBool(string name, bool value) => m_Bools[name] = value;
    public bool GetBool(string name) => m_Bools.TryGetValue(name, out bool value) && value;

    void Update()
    {
        float before = m_Time;
        m_Time += Time.deltaTime;
        foreach ((float time, string functionName) in events)
            if (before <= time && time < m_Time) gameObject.SendMessage(functionName);
    }

    // The bools that are set.
    public override string ToString() => string.Join(" ", m_Bools.Where(pair => pair.Value).Select(pair => pair.Key));
}

public class SpriteRenderer : Component
{
    public Color color = Color.white;
}

public class Collider2D : Behaviour
{
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);
    public bool isTrigger;
}

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool loop;
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = clip != null;
}
