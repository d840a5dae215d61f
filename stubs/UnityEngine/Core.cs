// Stand-in for the Unity engine, not the engine itself: only the types and members that src/ calls,
// under Unity's public names, written for this project so that the scripts build and run here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 right => new Vector2(1, 0);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
    public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}

public struct Quaternion
{
    public static Quaternion identity => default;
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

public class SerializeField : Attribute { }

public class HideInInspector : Attribute { }

public enum KeyCode { A, D, J, W }

public enum ForceMode2D { Impulse }

public abstract class StateMachineBehaviour { }

public class Object
{
    static readonly List<(Object obj, float time)> pending = new();

    /// <summary>
    /// Unity's copy keeps the original's active state; here the copy is always active and receives
    /// Awake, even when copied from an inactive template.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.localScale = original.transform.localScale;
        copy.transform.position = position;
        var map = new Dictionary<object, object> { [original] = copy, [original.transform] = copy.transform };
        foreach (var c in original.components.Skip(1))
        {
            var n = (Component)c.MemberwiseClone();
            n.gameObject = copy;
            copy.components.Add(n);
            map[c] = n;
        }
        // As the engine does, references to the original or its parts point at the copy's own.
        foreach (var n in copy.components)
            for (var t = n.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(n) is Object v && map.TryGetValue(v, out var mapped))
                        f.SetValue(n, mapped);
        copy.SendMessage("Awake");
        return copy;
    }

    /// <summary>
    /// Unity also destroys a component passed here, and destroyed objects compare equal to null;
    /// this stub removes only GameObjects from the list, and references keep their values.
    /// </summary>
    public static void Destroy(Object obj, float t = 0f) => pending.Add((obj, Time.time + t));

    public static T[] FindObjectsOfType<T>() where T : Component =>
        GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();

    internal static void DestroyDue(bool all)
    {
        foreach (var p in pending.Where(p => all || p.time <= Time.time).ToList())
        {
            pending.Remove(p);
            GameObject.all.Remove(p.obj as GameObject);
        }
    }
}

public class GameObject : Object
{
    internal static readonly List<GameObject> all = new();
    internal readonly List<Component> components = new();
    internal bool started;
    public string name;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    public bool CompareTag(string tag) => this.tag == tag;
    /// <summary>
    /// Unity sends Awake when an object is first activated; this stub only sets the flag, so a
    /// component added while inactive never gets Awake.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        if (activeSelf && c is MonoBehaviour b) Call(b, "Awake", null);
        return c;
    }

    /// <summary>
    /// Unity throws for a tag not defined in its tag list; this stub just gives null.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.activeSelf && g.CompareTag(tag));

    public void SendMessage(string methodName, object value = null)
    {
        foreach (var b in components.OfType<MonoBehaviour>().ToList()) Call(b, methodName, value);
    }

    static void Call(MonoBehaviour b, string methodName, object value)
    {
        var m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);
}

public class MonoBehaviour : Component { }

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1f;
    public bool isKinematic;

    // An impulse on a mass of 1, the only kind the scripts use.
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
}

public class Animator : Component
{
    Dictionary<string, bool> parameters; // made on first use, so that a prefab's copies never share it
    public void SetBool(string name, bool value) => (parameters ??= new())[name] = value;
    public void SetTrigger(string name) => SetBool(name, true);
    public bool GetBool(string name) => parameters?.GetValueOrDefault(name) ?? false;
}

public class Collider2D : Component
{
    public Vector2 size = new Vector2(1, 1);
    public bool isTrigger;
}

public class Collision2D
{
    public GameObject gameObject;
}
