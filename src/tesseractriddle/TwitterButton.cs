/*
 * Diegetic button whose doAction has an empty body, so a click runs no action of its own.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle{
internal sealed class TwitterButton : DiegeticButton {

  protected override void doAction() {
  }
}
}
