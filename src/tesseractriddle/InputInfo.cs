using UnityEngine;

namespace com.quavozo.tesseractriddle {
  /// <summary>
  /// Reads the pointer once a frame (Unity hands touches to the mouse members) and passes each
  /// press on: to the button it lands on, else to the interaction target.
  /// </summary>
  internal sealed class InputInfo {
    /// <summary>
    /// Pixels that the pointer must move from the press before the press counts as a drag.
    /// </summary>
    const float DRAG_THRESHOLD = 10f;

    Vector3 mPressPosition;
    bool mWasDrag;
    DiegeticButton mPressedButton;

    internal InputInfo(InteractionVetoer pVetoer) {
    }

    /// <summary>
    /// Every phase is reported to the vetoer; none is acted on unless it allows interaction. A
    /// button is tapped when the press that began on it is released on it too.
    /// </summary>
    internal void doClicking(InteractionVetoer pVetoer, InteractionTarget pTarget) {
      ClickPhase phase = clickPhase();
      pVetoer.clickOccured(phase);
      if (phase == ClickPhase.NullEvent || !pVetoer.interactionAlowed()) {
        return;
      }
      Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
      if (phase == ClickPhase.Began) {
        mPressPosition = Input.mousePosition;
        mWasDrag = false;
        mPressedButton = buttonAt(ray);
        if (mPressedButton == null) {
          pTarget.clickPhaseBegan(ray);
        }
      } else if (mPressedButton != null) {
        if (phase == ClickPhase.Ended && buttonAt(ray) == mPressedButton) {
          mPressedButton.tap();
        }
      } else if (phase == ClickPhase.Moved) {
        mWasDrag = mWasDrag || Vector3.Distance(mPressPosition, Input.mousePosition) > DRAG_THRESHOLD;
        if (mWasDrag && pVetoer.clickSpinAlowed()) {
          pTarget.doDrag(ray);
        }
      } else {
        pTarget.releaseClick(ray, mWasDrag);
      }
    }

    static ClickPhase clickPhase() {
      if (Input.GetMouseButtonDown(0)) {
        return ClickPhase.Began;
      }
      if (Input.GetMouseButtonUp(0)) {
        return ClickPhase.Ended;
      }
      if (Input.GetMouseButton(0)) {
        return ClickPhase.Moved;
      }
      return ClickPhase.NullEvent;
    }

    static DiegeticButton buttonAt(Ray ray) {
      RaycastHit hit;
      if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
        return hit.collider.GetComponent<DiegeticButton>();
      }
      return null;
    }
  }

}
