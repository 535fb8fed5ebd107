/*
 * Contract for frame-driven animations: tick advances them and isDone reports completion.
 */
using UnityEngine;

namespace com.quavozo.juice {
  interface JuiceAnimator {
    void tick();
    bool isDone();   
  }

}
