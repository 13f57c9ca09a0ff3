// Stand-in for the Unity engine, not the engine: the members that src/ calls, and a player loop
// that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

    public static Vector2 ClampMagnitude(Vector2 vector, float maxLength)
    {
        float length = MathF.Sqrt(vector.x * vector.x + vector.y * vector.y);
        return length > maxLength ? new Vector2(vector.x * maxLength / length, vector.y * maxLength / length) : vector;
    }

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 right => new Vector3(1, 0, 0);

    float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    /// <summary>
    /// Exact comparison, whereas Unity's == also treats vectors a tiny distance apart as equal.
    /// </summary>
    public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
}

// A rotation over System.Numerics; Euler angles in degrees, applied Z, X, then Y.
public struct Quaternion
{
    internal N.Quaternion q;
    internal const float Deg2Rad = MathF.PI / 180;

    internal static Quaternion Euler(Vector3 degrees) => new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(degrees.y * Deg2Rad, degrees.x * Deg2Rad, degrees.z * Deg2Rad) };

    // Faces +Z toward forward with Y up: yaw turns +Z toward +X.
    public static Quaternion LookRotation(Vector3 forward)
    {
        var f = forward.normalized;
        return Euler(new Vector3(-MathF.Asin(f.y) / Deg2Rad, MathF.Atan2(f.x, f.z) / Deg2Rad, 0));
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)) };
}

public struct Rect { public float width; }

public static class Mathf
{
    public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
}

public enum Space { World }

public enum KeyCode { W, A, S, D }

public static class Time
{
    internal static int frameCount;
    internal static double now => frameCount / 50.0;
    /// <summary>
    /// A fixed 0.02 s every frame; in Unity the frame time varies.
    /// </summary>
    public static float deltaTime => 0.02f;
}

// Input as the host sets it: held keys, and Fire1 down this frame.
public static class Input
{
    public static HashSet<KeyCode> held = new();
    public static bool fire1;

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && fire1;
}

public class Object
{
    public string name;
    internal bool destroyed;

    // Takes effect at the end of the frame, or of the first frame t seconds on.
    public static void Destroy(Object obj, float t = 0) => PlayerLoop.destroys.Add((obj, Time.now + t));

    /// <summary>
    /// Copies only the name, with "(Clone)" added, and the tag, without components or children,
    /// unlike Unity, which clones the whole object.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }
}

public class GameObject : Object
{
    internal static List<GameObject> all = new();
    internal List<Component> components = new();
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; private set; }

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        all.Add(this);
    }

    /// <summary>
    /// Only sets the flag; Unity also sends OnEnable or OnDisable.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    // Adding a Transform, such as a RectTransform, replaces the object's transform.
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        if (component is Transform t)
        {
            components.Remove(transform);
            transform = t;
        }
        components.Add(component);
        return component;
    }

    public void SendMessage(string methodName, object value)
    {
        foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
        {
            behaviour.Call(methodName, value);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 position;
    public Quaternion rotation = Quaternion.Euler(Vector3.zero);

    /// <summary>
    /// An offset from the parent's position only; Unity also applies the parent's rotation and
    /// scale.
    /// </summary>
    public Vector3 localPosition
    {
        get => parent == null ? position : position - parent.position;
        set => position = parent == null ? value : parent.position + value;
    }

    public Vector3 eulerAngles
    {
        get
        {
            N.Vector3 f = Turn(0, 0, 1), r = Turn(1, 0, 0), u = Turn(0, 1, 0);
            return new Vector3(Degrees(MathF.Asin(Math.Clamp(-f.Y, -1, 1))), Degrees(MathF.Atan2(f.X, f.Z)), Degrees(MathF.Atan2(r.Y, u.Y)));
        }
        set => rotation = Quaternion.Euler(value);
    }

    N.Vector3 Turn(float x, float y, float z) => N.Vector3.Transform(new N.Vector3(x, y, z), rotation.q);

    static float Degrees(float radians) => (radians / Quaternion.Deg2Rad % 360 + 360) % 360;

    public void Translate(Vector3 translation, Space relativeTo) => position += translation;

    public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
}

public class RectTransform : Transform { public Rect rect; }

public class Collider : Component { }

public class Animator : Component
{
    public string state;

    public void Play(string stateName) => state = stateName;
    /// <summary>
    /// Does nothing here, whereas Unity sets the animator parameter.
    /// </summary>
    public void SetBool(string name, bool value) { }
}

public class MonoBehaviour : Component
{
    internal bool started;
    internal bool alive => !destroyed && !gameObject.destroyed && gameObject.activeSelf;

    internal object Call(string methodName, params object[] args) =>
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

    public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName, Time.now + time));
    public void CancelInvoke(string methodName) => PlayerLoop.invokes.RemoveAll(i => i.behaviour == this && i.method == methodName);

    // Runs at once to the first yield; each yield resumes next frame.
    public void StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
    public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName), methodName);

    void StartCoroutine(IEnumerator routine, string methodName)
    {
        if (routine.MoveNext())
        {
            PlayerLoop.coroutines.Add((this, methodName, routine));
        }
    }

    public void StopCoroutine(string methodName) => PlayerLoop.coroutines.RemoveAll(c => c.behaviour == this && c.name == methodName);
}

public class AsyncOperation
{
    public float progress;
    public bool isDone;
    internal int sceneBuildIndex;
}

public static class PlayerLoop
{
    internal static List<(MonoBehaviour behaviour, string method, double due)> invokes = new();
    internal static List<(MonoBehaviour behaviour, string name, IEnumerator routine)> coroutines = new();
    internal static List<(Object obj, double due)> destroys = new();

    static bool Due(double due) => due <= Time.now + 1e-6;

    // One frame of 0.02 s: Starts, Updates, due Invokes, coroutines, the scene load, then Destroys.
    public static void Frame()
    {
        Time.frameCount++;
        var behaviours = GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (var behaviour in behaviours.Where(b => b.alive && !b.started))
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        foreach (var behaviour in behaviours.Where(b => b.alive && b.started))
        {
            behaviour.Call("Update");
        }
        foreach (var invoke in invokes.Where(i => Due(i.due)).OrderBy(i => i.due).ToList())
        {
            invokes.Remove(invoke);
            if (invoke.behaviour.alive)
            {
                invoke.behaviour.Call(invoke.method);
            }
        }
        // Whatever a coroutine yields, it resumes next frame, so a WaitForSeconds does not delay
        // it as it does in Unity.
        foreach (var coroutine in coroutines.ToList())
        {
            if (!coroutine.behaviour.alive || !coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
            }
        }
        SceneManagement.SceneManager.Step();
        foreach (var destroy in destroys.Where(d => Due(d.due)).ToList())
        {
            destroys.Remove(destroy);
            destroy.obj.destroyed = true;
            GameObject.all.Remove(destroy.obj as GameObject);
        }
        Input.fire1 = false;
    }
}
