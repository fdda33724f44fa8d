// Stand-in for the Unity engine, the host that loads these scripts: not Unity, only the members
// that src/ and the example call, computed from their input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;
using Quaternion = System.Numerics.Quaternion;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static implicit operator Numerics.Vector3(Vector3 v) => new Numerics.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
}

public class Object
{
    public virtual string name { get; set; }

    /// <summary>
    /// Only null counts as false here; Unity's conversion also gives false for a destroyed object.
    /// </summary>
    public static implicit operator bool(Object exists) => exists is not null;
}

public class GameObject : Object
{
    internal static readonly List<GameObject> scene = new List<GameObject>();
    private readonly List<Component> components = new List<Component>();
    public string tag = "Untagged";

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        scene.Add(this);
    }

    public Transform transform { get; }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public T GetComponentInChildren<T>() where T : Component =>
        GetComponent<T>() ?? transform.children.Select(child => child.GetComponentInChildren<T>()).FirstOrDefault(found => found is not null);

    public bool CompareTag(string tag) => this.tag == tag;

    /// <summary>
    /// Searches every object created so far in creation order, including objects left by earlier
    /// tests. Unity searches only active objects and throws for an undefined tag.
    /// </summary>
    public static GameObject FindWithTag(string tag) => scene.FirstOrDefault(gameObject => gameObject.CompareTag(tag));

    // Calls the named method, public or private, on each MonoBehaviour of this object.
    public void SendMessage(string methodName, object value = null)
    {
        const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        // A method name that no behaviour declares is ignored silently here, whereas Unity's
        // default SendMessage reports an error for a message with no receiver.
        foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
        {
            for (var type = behaviour.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(methodName, declared);
                if (method == null)
                    continue;
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
                break;
            }
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name => gameObject.name;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
}

public class Behaviour : Component
{
}

public class MonoBehaviour : Behaviour
{
}

public class Transform : Component
{
    internal readonly List<Transform> children = new List<Transform>();
    private Transform parentTransform;
    private Quaternion localRotation = Quaternion.Identity;
    public Vector3 localPosition;

    // Y up, Z forward, Euler angles applied Z, X, then Y; setting the parent keeps the world pose.
    public Transform parent
    {
        get => parentTransform;
        set
        {
            var (worldPosition, worldRotation) = (position, rotation);
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            rotation = worldRotation;
            position = worldPosition;
        }
    }

    private Quaternion rotation
    {
        get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
        set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
    }

    public Vector3 position
    {
        get => parentTransform is null ? localPosition : parentTransform.position + (Vector3)Numerics.Vector3.Transform(localPosition, parentTransform.rotation);
        set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
    }

    public Vector3 localEulerAngles
    {
        get => ToEuler(localRotation);
        set => localRotation = Quaternion.CreateFromYawPitchRoll(Radians(value.y), Radians(value.x), Radians(value.z));
    }

    public Vector3 eulerAngles => ToEuler(rotation);
    public Vector3 forward => Numerics.Vector3.Transform(Numerics.Vector3.UnitZ, rotation);
    public Vector3 up => Numerics.Vector3.Transform(Numerics.Vector3.UnitY, rotation);

    public Vector3 InverseTransformPoint(Vector3 point) =>
        Numerics.Vector3.Transform((Numerics.Vector3)point - position, Quaternion.Inverse(rotation));

    private static float Radians(float degrees) => degrees * MathF.PI / 180f;

    private static float Degrees(float radians) => (radians * 180f / MathF.PI % 360f + 360f) % 360f;

    private static Vector3 ToEuler(Quaternion rotation)
    {
        var forward = Numerics.Vector3.Transform(Numerics.Vector3.UnitZ, rotation);
        var right = Numerics.Vector3.Transform(Numerics.Vector3.UnitX, rotation);
        var up = Numerics.Vector3.Transform(Numerics.Vector3.UnitY, rotation);
        return new Vector3(Degrees(MathF.Asin(Math.Clamp(-forward.Y, -1f, 1f))), Degrees(MathF.Atan2(forward.X, forward.Z)), Degrees(MathF.Atan2(right.Y, up.Y)));
    }
}

public struct RaycastHit
{
    public Vector3 point;
}

public static class Physics
{
    // Each Collider stands for level ground at its object's height.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = default;
        var found = false;
        var ray = Numerics.Vector3.Normalize(direction);
        foreach (var ground in GameObject.scene.Where(gameObject => gameObject.GetComponent<Collider>()))
        {
            var distance = (ground.transform.position.y - origin.y) / ray.Y;
            if (distance >= 0f && distance <= maxDistance)
            {
                maxDistance = distance;
                hitInfo.point = origin + (Vector3)ray * distance;
                found = true;
            }
        }
        return found;
    }
}

public class Collider : Component
{
}

public class Collision
{
    public Collision(GameObject gameObject) => this.gameObject = gameObject;

    public GameObject gameObject { get; }
}

public class Rigidbody : Component
{
    public float mass = 1f;
}

public class MeshRenderer : Component
{
    public bool enabled = true;
}

public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;
}

public class AudioSource : Behaviour
{
    public bool isPlaying { get; private set; }

    /// <summary>
    /// isPlaying stays true until Stop is called; in Unity it also turns false once a non-looping
    /// clip ends.
    /// </summary>
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public class Animator : Behaviour
{
    private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
    public float speed = 1f;

    /// <summary>
    /// Any name is accepted and created on first set, unlike Unity, which warns and ignores a
    /// parameter the controller does not define.
    /// </summary>
    public void SetBool(string name, bool value) => parameters[name] = value;
    public bool GetBool(string name) => parameters.GetValueOrDefault(name);
    public void SetTrigger(string name) => parameters[name] = true;
    public void ResetTrigger(string name) => parameters[name] = false;
}

public struct AnimatorStateInfo
{
}

public abstract class StateMachineBehaviour : Object
{
    public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
