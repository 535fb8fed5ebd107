/*
 * Phases of a pointer click, passed to InteractionVetoer.clickOccured.
 */
namespace com.quavozo {
  enum ClickPhase {
    Began,
    Moved,
    Ended,
    NullEvent
  }

}
