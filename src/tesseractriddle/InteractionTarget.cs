using UnityEngine;

namespace com.quavozo.tesseractriddle {
  /// <summary>
  /// Receives the presses that hit no button: the press, the drag and the release.
  /// </summary>
  internal abstract class InteractionTarget : MonoBehaviour {
    internal abstract void clickPhaseBegan(Ray ray);
    internal abstract void doDrag(Ray ray);
    internal abstract void releaseClick(Ray ray, bool pWasDrag);
  }

}
