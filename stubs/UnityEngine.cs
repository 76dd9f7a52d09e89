// A plain stand-in for the Unity engine: no renderer, physics solver or sound device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector3 (float x, float y, float z) {
    public static Vector3 forward => new (0, 0, 1);
    public float sqrMagnitude => x * x + y * y + z * z;
    public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator * (Vector3 a, float f) => new (a.x * f, a.y * f, a.z * f);
}

public record struct Quaternion (Vector3 eulerAngles);

public enum ForceMode { Impulse }

public static class Time { public static float time, deltaTime; }

public static class Debug { public static void Log (object message) => Console.WriteLine (message); }

public static class PlayerPrefs {
    /// <summary>
    /// Values are kept only in memory for the process, unlike Unity, which saves them between runs.
    /// </summary>
    static Dictionary<string, int> ints = new ();
    public static int GetInt (string key) => ints.GetValueOrDefault (key);
    public static void SetInt (string key, int value) => ints[key] = value;
}

public class Object {
    internal static List<GameObject> objects = new ();
    internal bool destroyed;

    public static implicit operator bool (Object o) => o != null && !(o is Component c ? c.gameObject : o).destroyed;

    public static void Destroy (GameObject obj, float delay = 0) => Engine.After (delay, () => obj.destroyed = objects.Remove (obj));

    // An active copy: an inactive object serves as a prefab.
    public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
        // The copy is always active and no Awake is sent to its components, unlike Unity, where a
        // copy keeps the original's active state and an active copy's behaviours get Awake.
        GameObject copy = new () { tag = original.tag };
        copy.components.AddRange (original.components.Skip (1).Select (c => (Component) c.MemberwiseClone ()));
        copy.components.ForEach (c => c.gameObject = copy);
        copy.transform.position = position;
        copy.transform.eulerAngles = rotation.eulerAngles;
        return copy;
    }

    public static T FindObjectOfType<T> () => FindObjectsOfType<T> ().FirstOrDefault ();

    public static T[] FindObjectsOfType<T> () => objects.FindAll (o => o.activeSelf).SelectMany (o => o.components.OfType<T> ()).ToArray ();
}

public class GameObject : Object {
    public string tag;
    public Transform transform;
    public bool activeSelf = true;
    internal List<Component> components = new ();

    public GameObject () {
        objects.Add (this);
        transform = AddComponent<Transform> ();
    }

    /// <summary>
    /// Awake is sent even when the object is inactive, unlike Unity, which waits until the object
    /// becomes active.
    /// </summary>
    public T AddComponent<T> () where T : Component, new () {
        T component = new () { gameObject = this };
        components.Add (component);
        (component as MonoBehaviour)?.Send ("Awake");
        return component;
    }

    public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

    public void SetActive (bool value) => activeSelf = value;
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T> () => gameObject.GetComponent<T> ();
    public bool CompareTag (string tag) => gameObject.tag == tag;
}

// y is up, z forward; a positive pitch (x) looks down.
public class Transform : Component {
    public Vector3 position, eulerAngles;
    public Transform parent;
    public Quaternion rotation => new (eulerAngles);
    public Vector3 forward => Rotate (Vector3.forward);

    public void Translate (Vector3 translation) => position += Rotate (translation);

    public void LookAt (Transform target) {
        Vector3 d = target.position - position;
        eulerAngles = new Vector3 (-MathF.Atan2 (d.y, MathF.Sqrt (d.sqrMagnitude - d.y * d.y)), MathF.Atan2 (d.x, d.z), 0) * (180 / MathF.PI);
    }

    Vector3 Rotate (Vector3 v) {
        Vector3 a = eulerAngles * (MathF.PI / 180);
        var world = System.Numerics.Vector3.Transform (new (v.x, v.y, v.z), System.Numerics.Quaternion.CreateFromYawPitchRoll (a.y, a.x, a.z));
        return new (world.X, world.Y, world.Z);
    }
}

public class Rigidbody : Component {
    public float mass = 1;
    public Vector3 velocity;
    public void AddForce (Vector3 force, ForceMode mode) => velocity += force * (1 / mass);
}

public class Collider : Component { }

public record Collision (Collider collider);

public class AudioClip : Object { }

public class AudioSource : Component {
    public AudioClip clip;
    public AudioClip[] played = [];
    public void PlayOneShot (AudioClip clip) => played = [.. played, clip];
    public void Play () => PlayOneShot (clip);
}

public class Animator : Component {
    public Dictionary<string, float> parameters = new ();
    public void SetBool (string name, bool value) => parameters[name] = value ? 1 : 0;
    public void SetTrigger (string name) => parameters[name] = 1;
    public float GetFloat (string name) => parameters.GetValueOrDefault (name);
}

public class MonoBehaviour : Component {
    /// <summary>
    /// Only non-public methods are found, unlike Unity's Invoke, which also calls public ones.
    /// </summary>
    public void Invoke (string methodName, float time) => Engine.After (time, () => Send (methodName));

    // Messages are private methods, found by name.
    internal void Send (string name, params object[] args) => GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke (this, args);
}

public static class Engine {
    static List<(float time, Action action)> timers = new ();
    static HashSet<MonoBehaviour> started = new ();

    internal static void After (float delay, Action action) => timers.Add ((Time.time + delay, action));

    public static void Reset () {
        Object.objects.Clear ();
        timers.Clear ();
        Time.time = 0;
    }

    public static void Step (float deltaTime) {
        Time.time += Time.deltaTime = deltaTime;
        timers.FindAll (t => t.time <= Time.time).ForEach (t => { timers.Remove (t); t.action (); });
        foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour> ()) {
            if (started.Add (behaviour)) {
                behaviour.Send ("Start");
            }
            behaviour.Send ("Update");
            // This is sent to every behaviour each step, unlike Unity, which sends it only where
            // an Animator is present.
            behaviour.Send ("OnAnimatorMove");
        }
        // A body stops in another object's collider, a ball of radius 0.5.
        foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody> ()) {
            body.transform.position += body.velocity * deltaTime;
            Collider hit = Object.FindObjectsOfType<Collider> ().FirstOrDefault (c => c.gameObject != body.gameObject
                && (c.transform.position - body.transform.position).sqrMagnitude < 0.25f);
            if (hit && body.velocity != new Vector3 ()) {
                body.velocity = new ();
                body.gameObject.components.OfType<MonoBehaviour> ().ToList ().ForEach (b => b.Send ("OnCollisionEnter", new Collision (hit)));
            }
        }
    }
}
