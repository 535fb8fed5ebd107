/*
 * Receives each click phase and answers whether interaction and click spinning are currently
 * permitted.
 */
namespace com.quavozo {
  interface InteractionVetoer {
    void clickOccured(ClickPhase pClickPhase);
    bool interactionAlowed();
    bool clickSpinAlowed();
  }

}
