/*
 * Diegetic button whose click opens an external store page through Application.OpenURL.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle{
internal sealed class RateusButton : DiegeticButton {

  protected override void doAction() {
	Application.OpenURL("market://details?id=com.quavozo.tesseractriddle");
  }
}
}
