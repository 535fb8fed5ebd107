using UnityEngine;

namespace com.quavozo.tesseractriddle {
  /// <summary>
  /// Draws 4D points in 3D, nearer along w drawn larger.
  /// </summary>
  internal sealed class Vector4Util {
    /// <summary>
    /// How much larger each unit of w draws a point: the WN room (w = -1) is the inner cube at 0.8,
    /// the WP room (w = +1) the outer one at 1.2, and w = 0 is drawn as it is, so a point that is
    /// already 3D stays where it is when projected again (ClickableStageobj does so).
    /// </summary>
    const float SCALE_PER_W = 0.2f;

    internal static Vector3 project3D(Vector4 pPoint) {
      return new Vector3(pPoint.x, pPoint.y, pPoint.z) * (1f + SCALE_PER_W * pPoint.w);
    }

    internal static Vector4 center(Vector4[] pPoints) {
      Vector4 sum = new Vector4(0, 0, 0, 0);
      foreach (Vector4 point in pPoints) {
        sum += point;
      }
      return sum / pPoints.Length;
    }
  }

}
