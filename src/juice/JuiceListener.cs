/*
 * Callback through which an animator reports that it has finished.
 */
using UnityEngine;

namespace com.quavozo.juice {
  interface JuiceListener {
    void juiceAnimDone(JuiceAnimator pJuiceAnimator);
  }

}
