// Stand-in for the Unity engine: what the scripts and the start call, doing its real work.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static List<GameObject> objects = new();
    static HashSet<Component> started = new();

    public static void Frame(){
        foreach(var message in new[]{ "Start", "FixedUpdate", "Update" }){
            foreach(var behaviour in objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray()){
                if(message != "Start" || started.Add(behaviour)) Send(behaviour, message);
            }
        }
    }

    public static void Quit() => Array.ForEach(objects.ToArray(), Object.Destroy);

    /// <summary>
    /// Only non-public methods get a message in this stub; Unity also calls public Start, Update
    /// and OnDestroy.
    /// </summary>
    internal static void Send(Component component, string message) =>
        component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
}

public class Object
{
    public static GameObject Instantiate(GameObject original){
        var copy = new GameObject(original.name);
        copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        copy.components.ForEach(c => c.gameObject = copy);
        copy.transform.children = new();
        original.transform.children.ForEach(c => Instantiate(c.gameObject).transform.SetParent(copy.transform));
        return copy;
    }

    /// <summary>
    /// Removal and OnDestroy happen at once here, whereas Unity's Destroy waits until the end of
    /// the current frame's update.
    /// </summary>
    public static void Destroy(GameObject obj){
        if(!Engine.objects.Remove(obj)) return;
        obj.transform.children.ForEach(c => Destroy(c.gameObject));
        obj.components.ForEach(c => Engine.Send(c, "OnDestroy"));
    }
}

public class GameObject : Object
{
    public string name;
    internal List<Component> components = new();

    public GameObject(string name){
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform => GetComponent<Transform>();
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new(){
        components.Add(new T { gameObject = this });
        return (T)components.Last();
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() where T : Component =>
        GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
}

public class MonoBehaviour : Component { }

public class Transform : Component
{
    public Vector3 position, localScale = new(1, 1, 1);
    public Quaternion rotation = new(0, 0, 0, 1);
    Transform parent;
    internal List<Transform> children = new();

    public Transform root => parent?.root ?? this;
    public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

    /// <summary>
    /// The old parent keeps this child in its list here, while Unity's SetParent moves it out.
    /// </summary>
    public void SetParent(Transform p) => (parent = p).children.Add(this);

    // The shortest turn of the z axis to the point.
    public void LookAt(Vector3 point){
        var d = point + position*-1;
        float w = d.magnitude + d.z, n = (float)Math.Sqrt(d.x*d.x + d.y*d.y + w*w);
        rotation = n == 0 ? new(0, 1, 0, 0) : new(-d.y/n, d.x/n, 0, w/n);
    }
}

public class Renderer : Component { public Material material; }

public record struct Material(Color color); // a value: each copy of a Renderer has its own

public record struct Color(float r, float g, float b)
{
    public static Color HSVToRGB(float h, float s, float v){
        float channel(float n) => v - v*s*Math.Max(0, Math.Min(1, Math.Min((n + h*6) % 6, 4 - (n + h*6) % 6)));
        return new Color(channel(5), channel(3), channel(1));
    }

    /// <summary>
    /// Unity's Color has alpha and prints as RGBA with three decimals; here it prints one decimal
    /// and no alpha.
    /// </summary>
    public override string ToString() => $"RGB({r:F1}, {g:F1}, {b:F1})";
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero;
    public float magnitude => (float)Math.Sqrt(x*x + y*y + z*z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x*d, a.y*d, a.z*d);
    public static Vector3 operator /(Vector3 a, float d) => new(a.x/d, a.y/d, a.z/d);
    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public record struct Quaternion(float x, float y, float z, float w)
{
    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1}, {w:F1})";
}
