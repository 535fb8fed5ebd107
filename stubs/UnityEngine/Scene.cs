// Stand-in for the Unity engine: objects, game objects, components, transforms, cloning and destroying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

  [AttributeUsage(AttributeTargets.Field)]
  public sealed class SerializeField : Attribute { }

  public class Object {
    string mName = "";
    internal bool destroyed;

    public virtual string name {
      get { return mName; }
      set { mName = value ?? ""; }
    }

    static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

    // A destroyed object compares equal to null, as in Unity.
    public static bool operator ==(Object a, Object b) {
      bool aNull = IsNull(a), bNull = IsNull(b);
      if (aNull || bNull) {
        return aNull && bNull;
      }
      return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !IsNull(o);

    public override bool Equals(object other) => (other == null || other is Object) && this == (Object)other;
    public override int GetHashCode() => base.GetHashCode();

    public static T Instantiate<T>(T original) where T : Object {
      return Cloner.Clone(original, null, null);
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
      return Cloner.Clone(original, position, rotation);
    }

    // Deferred to the end of the frame (Host.Step).
    public static void Destroy(Object obj) {
      if (IsNull(obj)) {
        return;
      }
      if (obj is Transform) {
        // Unity logs an error and carries on instead of throwing.
        throw new InvalidOperationException("A Transform cannot be destroyed; destroy its game object.");
      }
      SceneGraph.pendingDestroys.Add(obj);
    }
  }

  public sealed class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    internal bool asset;
    bool mActive = true;

    /// <summary>
    /// Any int is accepted here, unlike Unity, which allows only 0 to 31. The shift in
    /// Physics.RaycastAll uses only the low five bits, so layer 33 tests the mask bit of layer 1.
    /// </summary>
    public int layer { get; set; }

    public GameObject(string name) : this(name, true) { }

    internal GameObject(string name, bool inScene) {
      this.name = name;
      var t = new Transform();
      t.Attach(this);
      if (inScene) {
        SceneGraph.roots.Add(this);
      }
    }

    public Transform transform => (Transform)components[0];

    public bool activeSelf => mActive;
    public bool activeInHierarchy {
      get {
        Transform p = transform.parent;
        return mActive && (p == null || p.gameObject.activeInHierarchy);
      }
    }

    public void SetActive(bool value) {
      mActive = value;
    }

    // Part of the running scene: not destroyed and its root is not an asset.
    internal bool inScene {
      get {
        if (destroyed) {
          return false;
        }
        Transform t = transform;
        while (t.parent != null) {
          t = t.parent;
        }
        return !t.gameObject.asset;
      }
    }

    public T GetComponent<T>() {
      foreach (Component c in components) {
        if (c is T found) {
          return found;
        }
      }
      return default(T);
    }

    public T AddComponent<T>() where T : Component {
      if (typeof(T) == typeof(Transform)) {
        throw new InvalidOperationException("A game object has exactly one Transform.");
      }
      var c = (T)Activator.CreateInstance(typeof(T), true);
      c.Attach(this);
      return c;
    }

    public T GetComponentInChildren<T>() {
      foreach (T c in ComponentsInChildren<T>()) {
        return c;
      }
      return default(T);
    }

    public T[] GetComponentsInChildren<T>() {
      return new List<T>(ComponentsInChildren<T>()).ToArray();
    }

    // Depth-first from this object; only objects that are active in the hierarchy.
    IEnumerable<T> ComponentsInChildren<T>() {
      if (!activeInHierarchy) {
        yield break;
      }
      foreach (Component c in components.ToArray()) {
        if (c is T found) {
          yield return found;
        }
      }
      foreach (Transform child in transform.children.ToArray()) {
        foreach (T found in child.gameObject.ComponentsInChildren<T>()) {
          yield return found;
        }
      }
    }

    // "/root/child" from a scene root, "a/b" anywhere, or a plain name anywhere; active objects only.
    public static GameObject Find(string name) {
      if (string.IsNullOrEmpty(name)) {
        return null;
      }
      bool rooted = name.StartsWith("/");
      string[] parts = (rooted ? name.Substring(1) : name).Split('/');
      var starts = new List<GameObject>();
      if (rooted) {
        starts.AddRange(SceneGraph.roots);
      } else {
        starts.AddRange(SceneGraph.All());
      }
      foreach (GameObject start in starts) {
        GameObject found = FollowPath(start, parts, 0);
        if (found != null) {
          return found;
        }
      }
      return null;
    }

    static GameObject FollowPath(GameObject go, string[] parts, int index) {
      if (go.name != parts[index] || !go.activeInHierarchy) {
        return null;
      }
      if (index == parts.Length - 1) {
        return go;
      }
      foreach (Transform child in go.transform.children) {
        GameObject found = FollowPath(child.gameObject, parts, index + 1);
        if (found != null) {
          return found;
        }
      }
      return null;
    }
  }

  public class Component : Object {
    GameObject mGameObject;

    internal void Attach(GameObject go) {
      mGameObject = go;
      go.components.Add(this);
    }

    public GameObject gameObject => mGameObject;
    public Transform transform => mGameObject.transform;

    public override string name {
      get { return mGameObject.name; }
      set { mGameObject.name = value; }
    }

    public T GetComponent<T>() => mGameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => mGameObject.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() => mGameObject.GetComponentsInChildren<T>();
  }

  public class Behaviour : Component {
    internal bool started;
  }

  public class MonoBehaviour : Behaviour { }

  public sealed class Transform : Component, IEnumerable {
    Transform mParent;
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 localPosition { get; set; } = Vector3.zero;
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    internal Transform() { }

    public Transform parent {
      get { return mParent; }
      set {
        for (Transform t = value; t != null; t = t.mParent) {
          if (t == this) {
            throw new InvalidOperationException("A transform cannot become a child of itself or of its descendants.");
          }
        }
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        Vector3 worldScale = lossyScale;
        if (mParent != null) {
          mParent.children.Remove(this);
        } else {
          SceneGraph.roots.Remove(gameObject);
        }
        mParent = value;
        if (value != null) {
          value.children.Add(this);
        } else if (!gameObject.asset) {
          SceneGraph.roots.Add(gameObject);
        }
        position = worldPosition;
        rotation = worldRotation;
        localScale = value == null ? worldScale : Vector3.Scale(worldScale, Reciprocal(value.lossyScale));
      }
    }

    // Used by cloning: links without touching the local pose.
    internal void AttachChild(Transform child) {
      child.mParent = this;
      children.Add(child);
    }

    internal void Detach() {
      if (mParent != null) {
        mParent.children.Remove(this);
        mParent = null;
      } else {
        SceneGraph.roots.Remove(gameObject);
      }
    }

    public int childCount => children.Count;
    /// <summary>
    /// An index out of range throws the List's ArgumentOutOfRangeException, while Unity throws a
    /// UnityException for a child out of bounds.
    /// </summary>
    public Transform GetChild(int index) => children[index];

    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

    public Vector3 position {
      get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
      set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
    }

    public Quaternion rotation {
      get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
      set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
    }

    public Vector3 lossyScale => mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale);

    public Vector3 up => rotation * Vector3.up;
    public Vector3 right => rotation * Vector3.right;
    public Vector3 forward => rotation * Vector3.forward;

    public Vector3 TransformPoint(Vector3 point) {
      Vector3 p = localRotation * Vector3.Scale(localScale, point) + localPosition;
      return mParent == null ? p : mParent.TransformPoint(p);
    }

    public Vector3 InverseTransformPoint(Vector3 point) {
      Vector3 p = mParent == null ? point : mParent.InverseTransformPoint(point);
      return Vector3.Scale(Reciprocal(localScale), Quaternion.Inverse(localRotation) * (p - localPosition));
    }

    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

    // A zero scale component maps to zero instead of infinity.
    static Vector3 Reciprocal(Vector3 s) {
      return new Vector3(s.x == 0f ? 0f : 1f / s.x, s.y == 0f ? 0f : 1f / s.y, s.z == 0f ? 0f : 1f / s.z);
    }
  }

  // The scene: roots in creation order, and the destroys waiting for the end of the frame.
  internal static class SceneGraph {
    internal static readonly List<GameObject> roots = new List<GameObject>();
    internal static readonly List<Object> pendingDestroys = new List<Object>();

    // Every game object of the scene, depth-first, active or not.
    internal static IEnumerable<GameObject> All() {
      foreach (GameObject root in roots.ToArray()) {
        foreach (GameObject go in Below(root)) {
          yield return go;
        }
      }
    }

    static IEnumerable<GameObject> Below(GameObject go) {
      yield return go;
      foreach (Transform child in go.transform.children.ToArray()) {
        foreach (GameObject g in Below(child.gameObject)) {
          yield return g;
        }
      }
    }

    // Components of type T on objects that are active in the hierarchy, depth-first from the roots.
    internal static List<T> ActiveComponents<T>() where T : Component {
      var found = new List<T>();
      foreach (GameObject go in All()) {
        if (go.activeInHierarchy) {
          foreach (Component c in go.components) {
            if (c is T t) {
              found.Add(t);
            }
          }
        }
      }
      return found;
    }

    internal static void RunDestroys() {
      Object[] pending = pendingDestroys.ToArray();
      pendingDestroys.Clear();
      foreach (Object obj in pending) {
        if (obj.destroyed) {
          continue;
        }
        if (obj is GameObject go) {
          go.transform.Detach();
          MarkDestroyed(go);
        } else if (obj is Component c) {
          c.gameObject.components.Remove(c);
          c.destroyed = true;
        } else {
          obj.destroyed = true;
        }
      }
    }

    static void MarkDestroyed(GameObject go) {
      go.destroyed = true;
      foreach (Component c in go.components) {
        c.destroyed = true;
      }
      foreach (Transform child in go.transform.children) {
        MarkDestroyed(child.gameObject);
      }
    }
  }

  // Instantiate: copies a hierarchy and the fields Unity would serialize, re-pointing references
  // into the copied hierarchy at the copy's own parts. Arrays are copied element-wise.
  internal static class Cloner {
    internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object {
      if (ReferenceEquals(original, null) || original.destroyed) {
        throw new ArgumentException("The object to instantiate is null or destroyed.");
      }
      GameObject source;
      if (original is GameObject g) {
        source = g;
      } else if (original is Component c) {
        source = c.gameObject;
      } else {
        throw new ArgumentException("Only a GameObject or a Component can be instantiated here.");
      }

      var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
      GameObject copy = CopyTree(source, map);
      copy.name = source.name + "(Clone)";
      SceneGraph.roots.Add(copy);
      foreach (var pair in map) {
        if (pair.Key is Component from && !(from is Transform)) {
          CopyFields(from, (Component)pair.Value, map);
        }
      }
      if (position.HasValue) {
        copy.transform.localPosition = position.Value;
        copy.transform.localRotation = rotation.Value;
      }
      return (T)map[original];
    }

    static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map) {
      var copy = new GameObject(source.name, false);
      copy.layer = source.layer;
      copy.SetActive(source.activeSelf);
      map[source] = copy;
      Transform st = source.transform, ct = copy.transform;
      ct.localPosition = st.localPosition;
      ct.localRotation = st.localRotation;
      ct.localScale = st.localScale;
      map[st] = ct;
      foreach (Component c in source.components) {
        if (c is Transform) {
          continue;
        }
        var made = (Component)Activator.CreateInstance(c.GetType(), true);
        made.Attach(copy);
        map[c] = made;
      }
      foreach (Transform child in st.children) {
        ct.AttachChild(CopyTree(child.gameObject, map).transform);
      }
      return copy;
    }

    static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
      const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
      for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType) {
        foreach (FieldInfo f in t.GetFields(flags)) {
          if (IsSerialized(f)) {
            f.SetValue(to, Remap(f.GetValue(from), map));
          }
        }
      }
    }

    static bool IsSerialized(FieldInfo f) {
      if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) {
        return false;
      }
      return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
    }

    static object Remap(object value, Dictionary<Object, Object> map) {
      if (value is Object o && map.TryGetValue(o, out Object mapped)) {
        return mapped;
      }
      if (value is Array array && array.Rank == 1) {
        var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
        for (int i = 0; i < array.Length; i++) {
          copy.SetValue(Remap(array.GetValue(i), map), i);
        }
        return copy;
      }
      // Any other value is shared by reference, so a List or a class instance is the same object
      // in the original and the clone. Fields of types Unity doesn't serialize, such as a
      // Dictionary, are copied too. Unity deep-copies serializable lists and classes on
      // Instantiate and does not copy unserializable fields.
      return value;
    }
  }
}
