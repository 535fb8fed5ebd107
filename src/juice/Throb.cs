/*
 * Pulses a transform to double its scale and back by chaining two Swells, each taking half the
 * duration.
 */
using UnityEngine;

namespace com.quavozo.juice {
  class Throb {
    Vector3 mStartScale;
    Swell mCurrSwell;
    Swell mOutward;
    float mDuration;

    internal Throb(Transform target, float startTime, float duration) {
      mStartScale = target.localScale;
      mDuration = duration;
      mOutward = new Swell(target, startTime, mDuration*0.5f,
                           target.localScale*2);
      mCurrSwell = mOutward;
    }

    internal void tick() {
      if (mCurrSwell!=null) {
        mCurrSwell.tick();
        if (mCurrSwell.isDone()) {
          // A reference check tells the outward phase from the return phase; the return swell
          // starts at the current time, on the tick that finds the outward one done.
          if (((object)mCurrSwell)==((object)mOutward)) {
            mCurrSwell = new Swell(mCurrSwell.target(), Time.fixedTime,
                                   mDuration*0.5f, mStartScale);
          } else {
            mCurrSwell = null;
          }
        }
      }
    }

    internal bool isDone() {
      return mCurrSwell==null;
    }
  }

}
