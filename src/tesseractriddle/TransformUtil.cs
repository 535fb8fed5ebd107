using UnityEngine;

namespace com.quavozo.tesseractriddle {
  /// <summary>
  /// Places objects relative to what the main camera sees.
  /// </summary>
  internal sealed class TransformUtil {
    /// <summary>
    /// Puts the transform where the main camera sees the viewport point (0..1 each way) at the
    /// given distance.
    /// </summary>
    internal static void putInView(Transform pTransform, Vector2 pViewportPoint, float pDistance) {
      pTransform.position = Camera.main.ViewportToWorldPoint(
        new Vector3(pViewportPoint.x, pViewportPoint.y, pDistance));
    }
  }

}
