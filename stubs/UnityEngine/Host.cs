// Stand-in for the Unity engine: the host-facing frame loop, Time, Input, Screen and Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

  // Not Unity API: what the host program calls to run frames and feed input.
  public static class Host {
    static readonly Dictionary<Type, MethodInfo[]> methods = new Dictionary<Type, MethodInfo[]>();
    /// <summary>
    /// Only these four messages are ever called. Unity also sends Awake, OnEnable, OnDisable and
    /// OnDestroy, and none of them run here.
    /// </summary>
    static readonly string[] methodNames = { "Start", "FixedUpdate", "Update", "LateUpdate" };
    const int START = 0, FIXED_UPDATE = 1, UPDATE = 2, LATE_UPDATE = 3;

    static string mPersistentDataPath;

    public static List<string> Requests { get; } = new List<string>();

    public static string PersistentDataPath {
      get { return mPersistentDataPath ?? Directory.GetCurrentDirectory(); }
      set { mPersistentDataPath = value; }
    }

    public static void SetPointer(Vector3 screenPosition, bool held) {
      Input.pendingPosition = screenPosition;
      Input.pendingHeld = held;
    }

    public static void PressKey(KeyCode key) {
      Input.pendingKeys.Add(key);
    }

    // Takes a root and its hierarchy out of the scene: a prefab that only its clones bring back.
    public static void MakeAsset(GameObject root) {
      if (root.transform.parent != null) {
        throw new ArgumentException("Only a root object can become an asset.");
      }
      SceneGraph.roots.Remove(root);
      root.asset = true;
    }

    /// <summary>
    /// Each frame runs one FixedUpdate and one physics step, unlike Unity, where their number per
    /// frame follows the elapsed time.
    /// </summary>
    public static void Step() {
      Input.Latch();
      RunPhase(FIXED_UPDATE);
      PhysicsStep();
      RunPhase(UPDATE);
      RunPhase(LATE_UPDATE);
      SceneGraph.RunDestroys();
      Time.Advance();
    }

    static void RunPhase(int phase) {
      foreach (MonoBehaviour b in SceneGraph.ActiveComponents<MonoBehaviour>()) {
        // Skips what an earlier script of this phase deactivated or took out of the scene.
        if (b.destroyed || !b.gameObject.inScene || !b.gameObject.activeInHierarchy) {
          continue;
        }
        MethodInfo[] found = Methods(b.GetType());
        if (!b.started) {
          b.started = true;
          Call(found[START], b);
        }
        Call(found[phase], b);
      }
    }

    static void Call(MethodInfo method, object target) {
      // Not wrapped in TargetInvocationException, so a script's exception propagates as it is.
      method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    // The parameterless methods of these names, public or not, declared in the type or a base class.
    static MethodInfo[] Methods(Type type) {
      if (methods.TryGetValue(type, out MethodInfo[] found)) {
        return found;
      }
      found = new MethodInfo[methodNames.Length];
      const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
      for (int i = 0; i < methodNames.Length; i++) {
        for (Type t = type; t != null && t != typeof(MonoBehaviour) && found[i] == null; t = t.BaseType) {
          found[i] = t.GetMethod(methodNames[i], flags, null, Type.EmptyTypes, null);
        }
      }
      methods[type] = found;
      return found;
    }

    static void PhysicsStep() {
      foreach (Rigidbody body in SceneGraph.ActiveComponents<Rigidbody>()) {
        body.Step(Time.fixedDeltaTime);
      }
    }
  }

  public static class Time {
    static float mTime;

    public static float time => mTime;
    public static float fixedTime => mTime;
    /// <summary>
    /// This is always the fixed 0.02 s step, while Unity's deltaTime is the measured length of the
    /// last frame.
    /// </summary>
    public static float deltaTime => fixedDeltaTime;
    public static float fixedDeltaTime => 0.02f;

    internal static void Advance() {
      mTime += fixedDeltaTime;
    }
  }

  public enum KeyCode {
    Escape = 27
  }

  public static class Input {
    internal static Vector3 pendingPosition;
    internal static bool pendingHeld;
    internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();

    static Vector3 mPosition;
    static bool mHeld, mWasHeld;
    static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

    internal static void Latch() {
      mWasHeld = mHeld;
      mHeld = pendingHeld;
      mPosition = pendingPosition;
      keysDown.Clear();
      keysDown.UnionWith(pendingKeys);
      pendingKeys.Clear();
    }

    public static Vector3 mousePosition => mPosition;

    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

    // Only button 0, the pointer, exists here.
    public static bool GetMouseButton(int button) => button == 0 && mHeld;
    public static bool GetMouseButtonDown(int button) => button == 0 && mHeld && !mWasHeld;
    public static bool GetMouseButtonUp(int button) => button == 0 && !mHeld && mWasHeld;
  }

  public static class Screen {
    /// <summary>
    /// The size is fixed at 480 by 720 until SetResolution is called, while Unity reports the real
    /// screen or window size.
    /// </summary>
    static int mWidth = 480, mHeight = 720;

    public static int width => mWidth;
    public static int height => mHeight;

    public static void SetResolution(int width, int height, bool fullscreen) {
      if (width <= 0 || height <= 0) {
        throw new ArgumentException("The resolution must be positive.");
      }
      mWidth = width;
      mHeight = height;
    }
  }

  public static class Application {
    public static string persistentDataPath => Host.PersistentDataPath;

    public static void OpenURL(string url) {
      // This only records the request, as Quit below does, while Unity opens the URL or quits the
      // application.
      Host.Requests.Add("url " + url);
    }

    public static void Quit() {
      Host.Requests.Add("quit");
    }
  }
}
