// A plain stand-in for the Unity engine so that the game's scripts can run here: objects,
// components and the frame loop, with only the members the scripts, the example and the tests call.
// Sound, animation and text hold their state; there is no sound data, rendering or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
  public class Object {
    public string name;
    public static implicit operator bool (Object o) => o is not null;
  }

  public class GameObject : Object {
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public readonly Transform transform;
    internal readonly List<Component> components = new ();
    internal bool live => activeSelf && (!transform.parent || transform.parent.gameObject.live);

    public GameObject (string name) {
      this.name = name;
      transform = AddComponent<Transform> ();
      Engine.objects.Add (this);
    }

    public void SetActive (bool value) {
      activeSelf = value;
      Engine.routines.RemoveAll (r => !r.by.gameObject.live);
    }

    public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

    public T AddComponent<T> () where T : Component, new () {
      var c = new T { gameObject = this };
      components.Add (c);
      if (c is MonoBehaviour && live) Engine.Call (c, "Awake");
      return c;
    }

    // Calls the method of that name on every script of the object; Unity's default wants a receiver.
    public void SendMessage (string method, object value = null) {
      if (Send (method, value) == 0) throw new MissingMethodException (name, method);
    }

    internal int Send (string method, object value) => components.OfType<MonoBehaviour> ().ToList ().Count (b => Engine.Call (b, method, value));

    public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.live && o.name == name);
    public static GameObject FindWithTag (string tag) => Engine.objects.FirstOrDefault (o => o.live && o.tag == tag);
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
  }

  public class Behaviour : Component {
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour {
    internal bool started;
    public void StartCoroutine (IEnumerator routine) => Engine.Resume (this, routine);
  }

  // Keeps its pose relative to its parent, so a child moves and turns with it.
  public class Transform : Component {
    Transform holder;
    Vector3 localPosition;
    Quaternion localRotation = Quaternion.identity;

    public Transform parent {
      get => holder;
      set { var p = position; var r = rotation; holder = value; position = p; rotation = r; }
    }
    public Vector3 position {
      get => holder ? holder.position + holder.rotation * localPosition : localPosition;
      set => localPosition = holder ? Quaternion.Inverse (holder.rotation) * (value - holder.position) : value;
    }
    public Quaternion rotation {
      get => holder ? holder.rotation * localRotation : localRotation;
      set => localRotation = holder ? Quaternion.Inverse (holder.rotation) * value : value;
    }
    public Vector3 eulerAngles => rotation.eulerAngles;
    public Vector3 forward => rotation * Vector3.forward;
    public void LookAt (Transform target) => LookAt (target.position);
    public void LookAt (Vector3 point) => rotation = Quaternion.LookRotation (point - position);
  }

  // A named blank placeholder: there is no sound data.
  public class AudioClip : Object {
    public AudioClip (string name) => this.name = name;
  }

  public class AudioSource : Behaviour {
    public AudioClip clip;
    public bool isPlaying { get; private set; }
    public void Play () => isPlaying = enabled && clip;
    public void Stop () => isPlaying = false;
  }

  public class Animator : Behaviour {
    readonly Dictionary<string, bool> bools = new ();
    public void SetBool (string name, bool value) => bools[name] = value;
    public bool GetBool (string name) => bools.GetValueOrDefault (name);
  }

  public class Collider : Component {
    public bool isTrigger;
  }

  public class SphereCollider : Collider {
    public float radius = 0.5f;
  }

  public static class Time {
    public static float deltaTime => 1 / 60f;
  }

  public class WaitForSeconds {
    public readonly float seconds;
    public WaitForSeconds (float seconds) => this.seconds = seconds;
  }

  // Held in memory; a missing key reads 0.
  public static class PlayerPrefs {
    static readonly Dictionary<string, int> ints = new ();
    public static int GetInt (string key) => ints.GetValueOrDefault (key);
    public static void SetInt (string key, int value) => ints[key] = value;
    public static void DeleteAll () => ints.Clear ();
  }

  public static class Engine {
    internal static readonly List<GameObject> objects = new ();
    internal static readonly List<(MonoBehaviour by, IEnumerator routine, double at)> routines = new ();
    static HashSet<(Collider, Collider)> touching = new ();
    static double now;

    // Empties the level.
    public static void Reset () {
      objects.Clear ();
      routines.Clear ();
    }

    // Steps frames of Time.deltaTime: Start, trigger messages, Update, coroutines, LateUpdate.
    public static void Run (float seconds) {
      for (int i = (int) Math.Round (seconds / Time.deltaTime); i > 0; i--) {
        now += Time.deltaTime;
        foreach (var b in Scripts ().Where (b => !b.started)) {
          b.started = true;
          Call (b, "Start");
        }
        Triggers ();
        foreach (var b in Scripts ().Where (b => b.started)) Call (b, "Update");
        foreach (var r in routines.ToList ())
          if (now >= r.at && routines.Remove (r)) Resume (r.by, r.routine);
        foreach (var b in Scripts ().Where (b => b.started)) Call (b, "LateUpdate");
      }
    }

    // The enabled scripts of active objects, checked again as each is called.
    static IEnumerable<MonoBehaviour> Scripts () =>
      objects.ToList ().SelectMany (o => o.components.OfType<MonoBehaviour> ().ToList ()).Where (b => b.enabled && b.gameObject.live);

    // Sphere colliders overlap when their centres are no further apart than their radii added.
    static void Triggers () {
      var found = new HashSet<(Collider, Collider)> ();
      var all = objects.Where (o => o.live).SelectMany (o => o.components.OfType<SphereCollider> ()).ToList ();
      for (int i = 0; i < all.Count; i++)
        for (int j = i + 1; j < all.Count; j++) {
          SphereCollider a = all[i], b = all[j];
          if (!(a.isTrigger || b.isTrigger) || Vector3.Distance (a.transform.position, b.transform.position) > a.radius + b.radius) continue;
          found.Add ((a, b));
          if (!touching.Contains ((a, b))) Tell (a, b, "OnTriggerEnter");
          Tell (a, b, "OnTriggerStay");
        }
      touching = found;
    }

    static void Tell (Collider a, Collider b, string message) {
      a.gameObject.Send (message, b);
      b.gameObject.Send (message, a);
    }

    // Runs a coroutine to its next yield; a WaitForSeconds sets when it resumes.
    internal static void Resume (MonoBehaviour by, IEnumerator routine) {
      if (routine.MoveNext ()) routines.Add ((by, routine, now + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
    }

    // The scripts' methods are private, so they are found by name; false when there is none.
    internal static bool Call (object target, string method, object value = null) {
      var m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      m?.Invoke (target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new [] { value }, null);
      return m != null;
    }
  }
}

namespace UnityEngine.UI {
  public class Text : Component {
    public string text;
  }
}
