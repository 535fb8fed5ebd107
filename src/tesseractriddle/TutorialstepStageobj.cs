/*
 * Fades a tutorial step's renderers in or out over two seconds by lerping the material colour's
 * alpha, then disables the object once it has faded out. fadeActivate and fadeDeactivate each
 * stamp the time and set the other stamp to −1, so Update's comparison picks the fade direction.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle {
  class TutorialstepStageobj : MonoBehaviour {
    
    [SerializeField]
    Fadable[] iFadables;

    static readonly Color kEndColor = new Color(0, 0, 0.25f, 0.99609375f);
    static readonly Color kStartColor = new Color(kEndColor.r,kEndColor.g,
                                                  kEndColor.b, 0f);

    const float FADE_TIME = 2f;
    /// <summary>
    /// Both start at 0, so Update changes no colour until one of the fade calls runs.
    /// </summary>
    float mActived = 0f;
    float mDeactived = 0f;

    void Update() {
      foreach (Fadable fadable in iFadables) {
        if (mActived > mDeactived) {
          // Each fadable starts late by its own delay, and Color.Lerp clamps, so before the delay
          // it holds the start colour. With delay 0.5, 1.5 s after activation gives (1.5 − 0.5) /
          // 2 = 0.5, halfway.
          float xValue = ((Time.time - mActived - fadable.delay())/
                          FADE_TIME);
          fadable.GetComponent<Renderer>().material.color =
            Color.Lerp(kStartColor, kEndColor, xValue);
        } else if(mDeactived > mActived) {
          // Fading out ignores the per-fadable delay.
          float xValue = (Time.time - mDeactived)/FADE_TIME;
          fadable.GetComponent<Renderer>().material.color =
            Color.Lerp(kEndColor, kStartColor, xValue);
        }
      }
      // Deactivating the object stops Update, so this runs on the first frame after the fade ends.
      if((mDeactived > mActived) && (Time.time > FADE_TIME + mDeactived)) {
        gameObject.SetActive(false);
      }
    }

    /// <summary>
    /// Colours are reset to transparent at once, so the fade-in starts from zero even if a fade-out
    /// was in progress.
    /// </summary>
    internal void fadeActivate() {
      mDeactived = -1;
      mActived = Time.time;
      gameObject.SetActive(true);
      foreach (Fadable fadable in iFadables) {
        fadable.GetComponent<Renderer>().material.color = kStartColor;
      }
    }

    internal void fadeDeactivate() {
      mActived = -1;
      mDeactived = Time.time;
      foreach (Fadable fadable in iFadables) {
        fadable.GetComponent<Renderer>().material.color = kEndColor;
      }
    }
  }

}
