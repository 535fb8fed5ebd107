/*
 * Closes the native splash screen a few frames after start and turns the native license answer
 * into open or closed notifications for the ruleset and the buy dialog. lateUpdate must be called
 * every frame. It counts three calls, then on later calls invokes a static method of a Java
 * activity class and acts on the integer it returns. Answers that mean the result is still pending
 * are reset, so the call repeats on following frames until a final answer arrives.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle {
  sealed class SplashscreenHandler {
    const string JAVA_PolyNativeActivity_CLASS =
      "com.quavozo.tesseractriddle.TesseractNativeActivity";
    const string JAVA_closeSplashscreen_METHOD =
      "closeSplashscreen";

    bool mSpashscreenRemoved = false;
    int mSpashscreenUpdateCount = 0;

    /// <summary>
    /// These are the codes the native call returns; 0 also marks that no final answer has arrived
    /// yet.
    /// </summary>
    const int NOT_SET = 0;
    const int ALLOW = 1;
    const int DONT_ALLOW = 2;
    const int ERROR_RESPONSE = 3;
    const int JUST_CLOSED_SPLASHSCREEN = 4;
    const int INSTANCE_NULL = 5;
    const int CHECK_PENDING = 6;
    const int DONT_ALLOW_BUT_RETRY = 7;
    int mLicenseResopnse = NOT_SET;

    Ruleset mRuleset;
    BuyDialog mBuyDialog;

    internal SplashscreenHandler(Ruleset pRuleset, BuyDialog pBuyDialog) {
      mRuleset = pRuleset;
      mBuyDialog = pBuyDialog;
    }

    internal void lateUpdate() {
      // mSpashscreenRemoved becomes true on the first native call, so after that work continues
      // only while no final answer is stored.
      if ((!mSpashscreenRemoved)||(mLicenseResopnse==NOT_SET)) {
        // Calls with counts 0, 1 and 2 only increment the counter, so the native call first
        // happens on the fourth call.
        if (mSpashscreenUpdateCount > 2) {
          mSpashscreenRemoved = true;
          if (mLicenseResopnse == NOT_SET) {
            using (AndroidJavaClass jc = new AndroidJavaClass(JAVA_PolyNativeActivity_CLASS)) {
              mLicenseResopnse =
                jc.CallStatic<int>(JAVA_closeSplashscreen_METHOD);
            }
            // These three codes mean there is no answer yet; resetting to NOT_SET retries on the
            // next frame, and in the meantime the closed notifications below are sent.
            if (mLicenseResopnse == JUST_CLOSED_SPLASHSCREEN ||
                mLicenseResopnse == INSTANCE_NULL ||
                mLicenseResopnse == CHECK_PENDING) {
              mLicenseResopnse = NOT_SET;
            }
            // Only DONT_ALLOW keeps the open state; every other code, including the retry cases,
            // reports closed.
            if (mLicenseResopnse == DONT_ALLOW) {
              mRuleset.splashscreenOpen();
              mBuyDialog.splashscreenOpen();
            } else {
              mRuleset.splashscreenClosed();
              mBuyDialog.splashscreenClosed();
            }
          }
        } else {
          mSpashscreenUpdateCount++;
        }
      }
    }
    

  }

}
