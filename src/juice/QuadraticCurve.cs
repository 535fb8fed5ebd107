/*
 * Moves a transform's local position along a quadratic Bézier curve from start, bent toward a
 * control point, to end, timed by a Timetrack that starts at construction.
 */
using UnityEngine;

namespace com.quavozo.juice {
  class QuadraticCurve {    
    Transform mTarget;
    Timetrack mTimer;

    Vector3 mStart;
    Vector3 mEnd;
    Vector3 mCenter;

    /// <summary>
    /// The control point is the start–end midpoint plus the offset: start (0,0,0), end (2,0,0) and
    /// offset (0,1,0) give (1,1,0).
    /// </summary>
    internal static Vector3 centerFromOffsetfactor(Vector3 start, Vector3 end,
                                                Vector3 midpointOffset) {
      return ((start + end)*0.5f) + midpointOffset;
    }

    internal QuadraticCurve(Transform target, float duration, Vector3 start,
                            Vector3 center, Vector3 end, bool eased) {
      mTarget = target;
      mTimer = new Timetrack(Time.fixedTime, duration, eased);
      
      mStart = start;
      mEnd = end;
      mCenter = center;
    }

    internal void tick() {
      float t = mTimer.time();
      float tt = 1 - t;
      // At t = 0.5 the weights are 0.25, 0.5 and 0.25, so the curve in that example passes through
      // (1, 0.5, 0).
      mTarget.localPosition =  ( (mStart * tt * tt) +
                                 2f * tt * t * mCenter +
                                 (t * t * mEnd) );
    }
    
    internal bool isDone() {
      return mTimer.isDone();
    }
  }

}
