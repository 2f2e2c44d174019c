// A plain stand-in for the Unity engine: only what src/ and the example call. No renderer or sound;
// physics only moves bodies and reports box contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
public record struct Vector2(float x, float y) {
  public static Vector2 left => new(-1, 0);
  public static Vector2 operator *(float f, Vector2 v) => new(f * v.x, f * v.y);
  public static Vector2 operator *(Vector2 v, float f) => f * v;
  public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

public record struct Vector3(float x, float y, float z) {
  public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
  public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
}

public static class Mathf {
  public const float PI = MathF.PI;
  public static float Cos(float f) => MathF.Cos(f);
  public static float Sin(float f) => MathF.Sin(f);
  public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random {
  static readonly System.Random random_ = new();
  public static float value => (float)random_.NextDouble();
  public static int Range(int min, int max) => random_.Next(min, max);
  public static float Range(float min, float max) => min + value * (max - min);
}

public static class Time { public static float deltaTime { get; internal set; } }

public enum KeyCode { Space }

public static class Input {
  // A frame clears spaceDown, as a key goes down once.
  public static float vertical;
  public static bool spaceDown;
  /// <summary>
  /// The value comes back raw, with none of the smoothing Unity's Input Manager applies to keyboard
  /// axes.
  /// </summary>
  public static float GetAxis(string axis) => axis == "Vertical" ? vertical : 0;
  public static bool GetKeyDown(KeyCode key) => key == KeyCode.Space && spaceDown;
}

public class Object {
  public string name;
  /// <summary>
  /// Removal here is immediate, unlike Unity, where destruction waits until the current Update loop
  /// is over.
  /// </summary>
  public static void Destroy(Object o) => Engine.objects.Remove(o as GameObject);
  public static GameObject Instantiate(GameObject original) {
    GameObject clone = new(original.name);
    clone.transform.position = original.transform.position;
    foreach (Component component in original.components_) {
      Component copy = (Component)component.MemberwiseClone();
      copy.gameObject = clone;
      clone.components_.Add(copy);
    }
    return clone;
  }
}

public class GameObject : Object {
  internal readonly List<Component> components_ = new();
  public readonly Transform transform = new();

  public GameObject(string name) {
    this.name = name;
    Engine.objects.Add(this);
  }

  public T GetComponent<T>() => components_.OfType<T>().FirstOrDefault();
  public T AddComponent<T>() where T : Component, new() {
    T component = new() { gameObject = this };
    components_.Add(component);
    return component;
  }
}

public class Transform {
  public Vector3 position;
  // No object has a parent here.
  public Vector3 localPosition { get => position; set => position = value; }
}

public class Component : Object {
  public GameObject gameObject;
  public bool enabled = true;
  public Transform transform => gameObject.transform;
  public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { internal bool awake_; }

public class Camera : Component {
  public float orthographicSize, aspect;
  /// <summary>
  /// Gives the first Camera and throws when there is none, unlike Unity, which picks a camera
  /// tagged MainCamera and gives null if none is found.
  /// </summary>
  public static Camera main => Engine.All<Camera>().First();
}

public class Rigidbody2D : Component {
  public Vector2 velocity;
  public float angularVelocity;
}

public class Sprite : Object {}

public class SpriteRenderer : Component { public Sprite sprite; }

public class AudioSource : Component {
  public bool isPlaying;
  public void Play() => isPlaying = true;
}

public class BoxCollider2D : Component { public Vector2 size = new(1, 1); }

public class Collision2D { public GameObject gameObject; }

public static class Engine {
  public static readonly List<GameObject> objects = new();
  public static readonly Dictionary<string, Action> scenes = new();
  internal static string sceneToLoad_;
  static HashSet<(BoxCollider2D, BoxCollider2D)> contacts_ = new();

  public static void Load(string scene) {
    objects.Clear();
    scenes[scene]();
  }

  public static void Frame(float deltaTime) {
    Time.deltaTime = deltaTime;
    // New behaviours get only Awake here; Unity would also send Start before their first Update.
    List<MonoBehaviour> waking = All<MonoBehaviour>().FindAll(b => !b.awake_);
    waking.ForEach(b => b.awake_ = true);
    Call(waking, "Awake");
    // Bodies move only by velocity, with no gravity and no rotation from angularVelocity, unlike
    // Unity's Rigidbody2D.
    foreach (Rigidbody2D body in All<Rigidbody2D>()) {
      body.transform.position += body.velocity * deltaTime;
    }
    // Each side hears once of a contact, as it begins.
    List<BoxCollider2D> boxes = All<BoxCollider2D>().FindAll(b => b.enabled);
    HashSet<(BoxCollider2D, BoxCollider2D)> touching =
      boxes.SelectMany(a => boxes.Where(b => a != b && Overlap(a, b)).Select(b => (a, b))).ToHashSet();
    foreach ((BoxCollider2D box, BoxCollider2D other) in touching.Except(contacts_)) {
      Call(box.gameObject.components_.OfType<MonoBehaviour>(), "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
    }
    contacts_ = touching;
    Call(All<MonoBehaviour>().Where(b => b.awake_ && b.enabled), "Update");
    Input.spaceDown = false;
    if (sceneToLoad_ != null) {
      Load(sceneToLoad_);
      sceneToLoad_ = null;
    }
  }

  public static List<T> All<T>() => objects.SelectMany(o => o.components_.OfType<T>()).ToList();

  static bool Overlap(BoxCollider2D a, BoxCollider2D b) {
    Vector3 apart = a.transform.position + b.transform.position * -1;
    return Math.Abs(apart.x) * 2 < a.size.x + b.size.x && Math.Abs(apart.y) * 2 < a.size.y + b.size.y;
  }

  // Found by name, as Unity finds them.
  static void Call(IEnumerable<MonoBehaviour> behaviours, string message, params object[] args) {
    foreach (MonoBehaviour behaviour in behaviours) {
      behaviour.GetType().GetMethod(message)?.Invoke(behaviour, args);
    }
  }
}
}

namespace UnityEngine.SceneManagement {
public static class SceneManager {
  // The frame ends first.
  public static void LoadScene(string sceneName) => Engine.sceneToLoad_ = sceneName;
}
}

namespace UnityEngine.UI {
public class Text : Component { public string text; }
}
