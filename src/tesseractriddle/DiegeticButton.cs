using UnityEngine;

namespace com.quavozo.tesseractriddle {
  /// <summary>
  /// A button that stands in the scene; tapping its collider runs its action.
  /// </summary>
  internal abstract class DiegeticButton : MonoBehaviour {
    protected abstract void doAction();

    internal void tap() {
      doAction();
    }
  }

}
