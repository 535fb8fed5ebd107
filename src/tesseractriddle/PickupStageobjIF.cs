/*
 * Contract for pickup objects: picking up, a per-frame update with a rotation matrix, transparency
 * and picked-up state.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle {
  interface PickupStageobjIF {
    GameObject getGameObject();
    void doPickup(bool willWin);
    void update(Matrix4x4 pRotation);
    void setAlpha(float pAlpha);
    bool isPickedup();
  }

}
