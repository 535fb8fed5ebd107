/*
 * Eases a transform's local scale from the scale it has at construction to a target, and tells an
 * optional listener once the timer completes.
 */
using UnityEngine;
using com.quavozo.lang;

namespace com.quavozo.juice {
  sealed class Swell : JuiceAnimator {
    bool mDone = false;

    Transform mTarget;
    JuiceListener mJuiceListener;
    Timetrack mTimer;

    Vector3 mStartScale;
    Vector3 mEndScale;
    
    internal Swell(Transform target, float startTime, float duration,
                   Vector3 end) : this(target, null, startTime, duration,
                                         end) {}
        
    internal Swell(Transform target, JuiceListener listener, float startTime,
                   float duration, Vector3 end) {
      mTarget = target;
      mJuiceListener = listener;
      // The timer is linear; easing comes from smoothStep in tick.
      mTimer = new Timetrack(startTime, duration);
      
      // The start scale is captured now, so changes made before the first tick are overwritten.
      mStartScale = target.localScale;
      mEndScale = end;

      mDone = false;
    }

    internal Transform target() { return mTarget; }
    
    public void tick() {
      float xx = mTimer.time();
      // Mathf.SmoothStep clamps t, so a start time still in the future holds the start scale.
      mTarget.localScale = VectorUtil.smoothStep(mStartScale, mEndScale, xx);
        
      if (mTimer.isDone()) {
        mDone = true;
        if (mJuiceListener!=null) {
          mJuiceListener.juiceAnimDone(this);
        }
      }
    }

    public bool isDone() {
      return mDone;
    }
    
  }

}
