/*
 * Holds a store listing address as a constant; instances carry no state.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle {
  sealed class Store {
    internal const string STORE_DOWNLOAD_URL = "market://details?id=com.quavozo.tesseractriddle";
	internal Store () {
	}
  }

}
