// Stand-in for the Unity engine, not the engine: the scene's objects, their components and physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

    /// <summary>
    /// This takes only the first matching component of each object, whereas Unity returns every
    /// one.
    /// </summary>
    public static T[] FindObjectsOfType<T>() where T : Object =>
        GameObject.all.Where(g => g.activeSelf).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();

    /// <summary>
    /// Destruction is immediate and accepts GameObjects only, throwing on a component, whereas
    /// Unity waits until the end of the frame and can also destroy a single component.
    /// </summary>
    public static void Destroy(Object obj) => GameObject.all.Remove((GameObject)obj);

    public static void DontDestroyOnLoad(Object target) =>
        (target as GameObject ?? ((Component)target).gameObject).kept = true;
}

public class GameObject : Object
{
    internal static readonly List<GameObject> all = new();
    internal readonly List<Component> components = new();
    internal bool kept;

    public string tag = "Untagged";
    public int layer;
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    /// <summary>
    /// Children keep running when their parent is deactivated, unlike Unity, where a child goes
    /// inactive with it.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SendMessage(string methodName, object value)
    {
        foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            behaviour.Call(methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public bool CompareTag(string tag) => gameObject.tag == tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float time)> routines = new();
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => Resume(this, routine);

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    internal void Call(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation = new Quaternion(0, 0, 0, 1);

    // A new parent keeps the world position.
    public Transform parent
    {
        get;
        set
        {
            var p = position;
            field = value;
            position = p;
        }
    }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
    public Vector3 right => rotation * new Vector3(1, 0, 0);
    public Vector3 up => rotation * Vector3.up;
    public Vector3 forward => rotation * new Vector3(0, 0, 1);

    public void Rotate(float xAngle, float yAngle, float zAngle) =>
        localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

    public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
}

public class Collider : Component
{
}

// An axis-aligned box centred on its transform.
public class BoxCollider : Collider
{
    public Vector3 size = new Vector3(1, 1, 1);
}

public class CharacterController : Collider
{
    /// <summary>
    /// The motion is applied without any collision, whereas Unity's Move stops at colliders.
    /// </summary>
    public void Move(Vector3 motion) => transform.position += motion;
}

public record struct LayerMask(int value)
{
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask(value);
}

public static class Physics
{
    public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
        GameObject.all.Any(g => g.activeSelf && (layerMask & 1 << g.layer) != 0
            && g.GetComponent<BoxCollider>() is BoxCollider box && Reaches(position - g.transform.position, box.size, radius));

    // Whether the box's nearest point to the sphere's centre, at offset d, lies within the radius.
    static bool Reaches(Vector3 d, Vector3 size, float radius)
    {
        float Out(float distance, float extent) => Math.Max(Math.Abs(distance) - extent / 2, 0);
        var o = new Vector3(Out(d.x, size.x), Out(d.y, size.y), Out(d.z, size.z));
        return Vector3.Dot(o, o) <= radius * radius;
    }
}

public class Rigidbody : Component
{
    public bool isKinematic;
    internal Vector3 velocity;
}

public class AudioSource : Behaviour
{
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;
}

public class Animator : Behaviour
{
}

public class Material : Object
{
    public Vector2 mainTextureOffset;
}

public class MeshRenderer : Component
{
    public Material material = new Material();
}
