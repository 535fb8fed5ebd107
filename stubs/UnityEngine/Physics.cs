// Stand-in for the Unity engine: camera projection, rays, planes, box colliders, raycasts and rigid body spin.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

  public struct Ray {
    public Ray(Vector3 origin, Vector3 direction) {
      this.origin = origin;
      this.direction = direction.normalized;
    }

    public Vector3 origin { get; }
    public Vector3 direction { get; }

    public Vector3 GetPoint(float distance) => origin + direction * distance;
  }

  // The points p with Dot(normal, p) + distance == 0.
  public struct Plane {
    readonly Vector3 normal;
    readonly float distance;

    public Plane(Vector3 inNormal, float d) {
      normal = inNormal.normalized;
      distance = d;
    }

    // False when parallel (enter 0) or when the plane is behind the origin (enter negative).
    public bool Raycast(Ray ray, out float enter) {
      float along = Vector3.Dot(ray.direction, normal);
      float toPlane = -Vector3.Dot(ray.origin, normal) - distance;
      if (Mathf.Abs(along) < 1e-6f) {
        enter = 0f;
        return false;
      }
      enter = toPlane / along;
      return enter > 0f;
    }
  }

  public struct RaycastHit {
    public Vector3 point { get; internal set; }
    public float distance { get; internal set; }
    public Collider collider { get; internal set; }
    public Transform transform => collider == null ? null : collider.transform;
  }

  public sealed class Camera : Behaviour {
    [field: SerializeField] public float fieldOfView { get; set; } = 60f;

    /// <summary>
    /// The aspect is always derived from Screen and cannot be set, while Unity's Camera.aspect also
    /// has a setter.
    /// </summary>
    public float aspect => Screen.width / (float)Screen.height;

    // The first camera on an active scene object, walking from the roots.
    public static Camera main {
      get {
        // No tag is checked here, unlike Unity, where main is the first enabled camera tagged
        // MainCamera.
        List<Camera> cameras = SceneGraph.ActiveComponents<Camera>();
        return cameras.Count == 0 ? null : cameras[0];
      }
    }

    float TanHalfFov => MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

    // Camera-space direction (z = 1) through the viewport point (0..1, 0..1).
    Vector3 ViewDirection(float vx, float vy) {
      float tan = TanHalfFov;
      return new Vector3((2f * vx - 1f) * tan * aspect, (2f * vy - 1f) * tan, 1f);
    }

    public Ray ScreenPointToRay(Vector3 position) {
      Vector3 local = ViewDirection(position.x / Screen.width, position.y / Screen.height);
      // The ray starts at the camera's position, while Unity's starts on the near clip plane.
      return new Ray(transform.position, transform.rotation * local);
    }

    public Vector3 ViewportToWorldPoint(Vector3 position) {
      Vector3 local = ViewDirection(position.x, position.y) * position.z;
      return transform.position + transform.rotation * local;
    }

    public Vector3 WorldToScreenPoint(Vector3 position) {
      Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
      float depth = local.z;
      float tan = TanHalfFov;
      float vx = (local.x / (depth * tan * aspect) + 1f) * 0.5f;
      float vy = (local.y / (depth * tan) + 1f) * 0.5f;
      return new Vector3(vx * Screen.width, vy * Screen.height, depth);
    }
  }

  public abstract class Collider : Component {
    public abstract bool Raycast(Ray ray, out RaycastHit hit, float maxDistance);
  }

  public sealed class BoxCollider : Collider {
    [field: SerializeField] public Vector3 size { get; set; } = Vector3.one;
    [field: SerializeField] public Vector3 center { get; set; } = Vector3.zero;

    // Slab test in the object's local space. The local ray is the affine image of the world ray, so
    // its parameter stays the world distance. A ray starting inside hits at distance 0.
    public override bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
      hit = default(RaycastHit);
      if (!gameObject.activeInHierarchy) {
        return false;
      }
      Vector3 origin = transform.InverseTransformPoint(ray.origin);
      Vector3 dir = transform.InverseTransformPoint(ray.origin + ray.direction) - origin;
      float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
      for (int i = 0; i < 3; i++) {
        float half = Mathf.Abs(size[i]) * 0.5f;
        float min = center[i] - half, max = center[i] + half;
        if (Mathf.Abs(dir[i]) < 1e-12f) {
          if (origin[i] < min || origin[i] > max) {
            return false;
          }
          continue;
        }
        float t1 = (min - origin[i]) / dir[i];
        float t2 = (max - origin[i]) / dir[i];
        enter = Math.Max(enter, Math.Min(t1, t2));
        exit = Math.Min(exit, Math.Max(t1, t2));
      }
      if (exit < 0f || enter > exit) {
        return false;
      }
      // Unity's raycasts don't detect a collider that contains the ray's origin, but here such a
      // ray hits it at distance 0.
      float distance = Math.Max(enter, 0f);
      if (distance > maxDistance) {
        return false;
      }
      hit = new RaycastHit { point = ray.GetPoint(distance), distance = distance, collider = this };
      return true;
    }
  }

  public static class Physics {
    const int IgnoreRaycastLayer = 2;

    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
      return Raycast(ray, out hitInfo, maxDistance, ~(1 << IgnoreRaycastLayer));
    }

    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
      RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
      hitInfo = hits.Length == 0 ? default(RaycastHit) : hits[0];
      return hits.Length > 0;
    }

    // Nearest first; equal distances keep the scene order.
    public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) {
      var hits = new List<RaycastHit>();
      foreach (Collider c in SceneGraph.ActiveComponents<Collider>()) {
        if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out RaycastHit hit, maxDistance)) {
          hits.Add(hit);
        }
      }
      // Unity's RaycastAll gives its hits in no guaranteed order.
      return hits.OrderBy(h => h.distance).ToArray();
    }
  }

  // Only the mode that the scripts use.
  public enum ForceMode {
    Impulse = 1
  }

  public sealed class Rigidbody : Component {
    public Vector3 angularVelocity { get; set; }
    [field: SerializeField] public float angularDrag { get; set; } = 0.05f;
    /// <summary>
    /// The inertia starts at one on each axis, while Unity computes the inertia tensor from the
    /// attached colliders and the mass.
    /// </summary>
    [field: SerializeField] public Vector3 inertiaTensor { get; set; } = Vector3.one;
    [field: SerializeField] public Quaternion inertiaTensorRotation { get; set; } = Quaternion.identity;

    // An impulse: the torque is turned into the inertia's principal frame, divided by the inertia,
    // and turned back.
    public void AddTorque(Vector3 torque, ForceMode mode) {
      Quaternion frame = transform.rotation * inertiaTensorRotation;
      Vector3 inverse = new Vector3(1f / inertiaTensor.x, 1f / inertiaTensor.y, 1f / inertiaTensor.z);
      angularVelocity += frame * Vector3.Scale(inverse, Quaternion.Inverse(frame) * torque);
    }

    internal void Step(float dt) {
      angularVelocity *= Mathf.Clamp(1f - dt * angularDrag, 0f, 1f);
      // The spin speed has no cap here, unlike Unity, whose maxAngularVelocity defaults to 7
      // radians per second.
      float speed = angularVelocity.magnitude;
      if (speed > 0f) {
        transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
      }
    }
  }
}
