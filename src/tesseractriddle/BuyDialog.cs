/*
 * Diegetic button that opens an external store page. lateUpdate reactivates it only while the
 * splash flag is set and points exceed 10. Nothing here ever hides it.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle{
internal sealed class BuyDialog  : DiegeticButton {

	bool mSplashscreenOpen;

	protected override void doAction() {
		Application.OpenURL("market://details?id=com.quavozo.tesseractriddle");
	}

	internal void  splashscreenOpen()   {
		mSplashscreenOpen = true;
	}

	internal void  splashscreenClosed()   {
		mSplashscreenOpen = false;
	}

	internal void lateUpdate(){
		if(Stage.game().points() > 10  &&  mSplashscreenOpen){
			gameObject.SetActive(true);
		}
	}

}
}
