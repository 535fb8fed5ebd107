/*
 * A Unity component with no members of its own.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle {
  sealed class ShadowStageobj : MonoBehaviour {
  }

}
