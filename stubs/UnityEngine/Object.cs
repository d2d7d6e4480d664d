// Stand-in for the Unity engine: its objects, components and scene hierarchy, with only the members
// that the game's scripts and the example host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool m_Destroyed;

    // A destroyed object tests false, as in Unity.
    public static implicit operator bool(Object obj) => !(obj is null) && !obj.m_Destroyed;

    // Takes effect at the end of the frame.
    public static void Destroy(Object obj) => Engine.s_Doomed.Add((GameObject)obj);

    public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).m_Kept = true;

    // A copy of the object with its components (their public fields) and children, in the original's active state.
    public static GameObject Instantiate(GameObject original)
    {
        Engine.s_Quiet = true;
        GameObject copy = Copy(original);
        Engine.s_Quiet = false;
        Engine.Wake(copy);
        return copy;
    }

    static GameObject Copy(GameObject original)
    {
        GameObject copy = new GameObject(original.name) { m_Active = original.m_Active };
        foreach (Component component in original.m_Components)
        {
            Component made = component is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                field.SetValue(made, field.GetValue(component));
        }
        foreach (Transform child in original.transform.m_Children)
            Copy(child.gameObject).transform.parent = copy.transform;
        return copy;
    }
}

public class GameObject : Object
{
    internal bool m_Active = true, m_Kept, m_InScene = true;
    internal List<Component> m_Components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { m_GameObject = this };
        m_Components.Add(transform);
        Engine.s_Objects.Add(this);
    }

    public Transform transform { get; }
    public bool activeSelf => m_Active;

    // Active, in the scene, and under active parents only.
    internal bool Live => m_Active && m_InScene && (transform.parent == null || transform.parent.gameObject.Live);

    public void SetActive(bool value)
    {
        m_Active = value;
        if (value && !Engine.s_Quiet) Engine.Wake(this);
    }

    public T AddComponent<T>() where T : Component, new() => Attach(new T());

    internal T Attach<T>(T component) where T : Component
    {
        component.m_GameObject = this;
        m_Components.Add(component);
        if (!Engine.s_Quiet) Engine.Wake(this);
        return component;
    }

    public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();

    // The object's components and its active children's, disabled components included.
    public T[] GetComponentsInChildren<T>() => m_Components.OfType<T>()
        .Concat(transform.m_Children.Where(child => child.gameObject.m_Active).SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();

    // Calls the method by name on the object's enabled scripts, public or private.
    public void SendMessage(string methodName, object value = null)
    {
        if (!Live) return;
        foreach (Behaviour behaviour in m_Components.OfType<Behaviour>().ToArray())
            if (behaviour.enabled) Engine.Call(behaviour, methodName, value);
    }
}

public class Component : Object
{
    internal GameObject m_GameObject;
    public GameObject gameObject => m_GameObject;
    public Transform transform => m_GameObject.transform;
    public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
    internal bool m_Awake, m_Started;
}

public class MonoBehaviour : Behaviour
{
    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0.0f);

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Engine.s_Invokes.Add(new Engine.Invocation { target = this, method = methodName, at = Time.time + time, rate = repeatRate });
}

public class Transform : Component
{
    internal List<Transform> m_Children = new();
    Transform m_Parent;

    public Vector3 position;
    public Vector3 localEulerAngles;

    public Transform parent
    {
        get => m_Parent;
        set
        {
            m_Parent?.m_Children.Remove(this);
            m_Parent = value;
            value?.m_Children.Add(this);
            // A child of a prefab is kept out of the scene with it.
            if (value != null && !value.gameObject.m_InScene) Engine.Unlist(gameObject);
        }
    }

    // A direct child by name.
    public Transform Find(string name) => m_Children.FirstOrDefault(child => child.gameObject.name == name);

    // The object and its children, as one list.
    internal IEnumerable<GameObject> Tree() => m_Children.SelectMany(child => child.Tree()).Prepend(gameObject);
}
