/*
 * Implementers supply a single Quaternion through movementOrinetation.
 */
using UnityEngine;

namespace com.quavozo {
  interface ClickrotateableIF {
    Quaternion movementOrinetation();
  }

}
