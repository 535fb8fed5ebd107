/*
 * Per-axis vector helpers built on Mathf: smoothing, maximum, minimum and clamping each component
 * independently, plus a cross-product direction helper.
 */
using UnityEngine;

namespace com.quavozo.lang {
  sealed class VectorUtil {

    /// <summary>
    /// One t is shared by all axes and clamped to 0–1 by Mathf.SmoothStep.
    /// </summary>
    internal static Vector3 smoothStep(Vector3 left, Vector3 right, float t) {
      float newX = Mathf.SmoothStep(left.x, right.x, t);
      float newY = Mathf.SmoothStep(left.y, right.y, t);
      float newZ = Mathf.SmoothStep(left.z, right.z, t);
      return new Vector3(newX, newY, newZ);
    }

    internal static Vector3 max(Vector3 one, Vector3 two) {
      float newX = Mathf.Max(one.x, two.x);
      float newY = Mathf.Max(one.y, two.y);
      float newZ = Mathf.Max(one.z, two.z);
      return new Vector3(newX, newY, newZ);      
    }

    internal static Vector3 min(Vector3 one, Vector3 two) {
      float newX = Mathf.Min(one.x, two.x);
      float newY = Mathf.Min(one.y, two.y);
      float newZ = Mathf.Min(one.z, two.z);
      return new Vector3(newX, newY, newZ);      
    }

    /// <summary>
    /// The bounds come first, then the value to clamp.
    /// </summary>
    internal static Vector3 clamp(Vector3 min, Vector3 max, Vector3 input) {
      float newX = Mathf.Clamp(input.x, min.x, max.x);
      float newY = Mathf.Clamp(input.y, min.y, max.y);
      float newZ = Mathf.Clamp(input.z, min.z, max.z);
      return new Vector3(newX, newY, newZ);      
    }

    /// <summary>
    /// The result is perpendicular to both inputs, and it is unit length only when right is unit
    /// length and perpendicular to lookAt.
    /// </summary>
    internal static Vector3
    forwardWhenUpForcedToLookAt(Vector3 lookAt, Vector3 right) {
      return Vector3.Cross(lookAt.normalized, -right);
    }
    
  }
}
