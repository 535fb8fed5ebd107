/*
 * Converts elapsed fixed time since a start into progress from 0 to 1, optionally smoothed.
 */
using UnityEngine;

namespace com.quavozo.juice {
  sealed class Timetrack {
    float mDuration;
    float mStartTime;
    float mLastTimeFetched;
    bool mEased;

    internal Timetrack(float startTime, float duration) :
      this(startTime, duration, false) {}
    
    internal Timetrack(float startTime, float duration, bool eased) {
      mStartTime = startTime;
      mDuration = duration;
      mEased = eased;
      mLastTimeFetched = 0;
    }

    internal float time() {
      // With start 10, duration 2 and fixedTime 11.5 the progress is 0.75, or 0.84375 when eased.
      mLastTimeFetched = (Time.fixedTime - mStartTime) / mDuration;
      if (mLastTimeFetched > 1) { mLastTimeFetched = 1; }
      if (mEased) { mLastTimeFetched = Mathf.SmoothStep(0f, 1f,
                                                        mLastTimeFetched); }
      return mLastTimeFetched;
    }

    /// <summary>
    /// Reads the value stored by the last time() call, so a fresh track reports not done until
    /// time() runs.
    /// </summary>
    internal bool isDone() {
      return mLastTimeFetched>=1;
    }
		
  }

}
