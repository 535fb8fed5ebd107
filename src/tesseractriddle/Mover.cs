/*
 * Base for timed animations driven by Unity's Time.time: a subclass supplies duration() and
 * doTick(), and calls one of the ease overloads inside doTick to get the current value. tick()
 * records the previous and current tick times and runs doTick until done(). Progress is the time
 * elapsed since start divided by duration, clamped to 0..1, and it is fed to an easing curve with
 * d set to 1. Each static curve maps t/d from 0 to 1 onto the range b to b+c.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle
{
  abstract class Mover
  {
    /// <summary>
    /// This easing function begins by showing a slight retract before proceeding to 1, then as it's
    /// almost finished, extends past 1, before returing to 1... thereby giving the illusion of a
    /// bounce exiting, and entering either end.
    /// </summary>
    internal static float prePostBounceEase(float t, float b, float c, float d)
    {
      // The five coefficients sum to 1 (2.5475-6.1925+1.495+3.7-0.55), so t=d gives b+c; the
      // negative linear term pulls early values below b, e.g. t/d=0.1 gives about b-0.017c.
      float y = t / d;

      t = y;
      float tt = y * t;
      float ttt = tt * t;

      return b +
        c * (
        2.5475f * ttt * tt +
        -6.1925f * tt * tt +
        1.4950f * ttt +
        3.7f * tt +
        -0.55f * t);
    }

    /// <summary>
    /// Cubic ease-in: returns b + c*(t/d)^3, so halfway gives b + 0.125c.
    /// </summary>
    internal static float inCubic(float t, float b, float c, float d)
    {
      float y = t / d;

      t = y;
      float tt = y * t * t;
      return b + c * (tt);
    }

    /// <summary>
    /// Cubic ease-out: the polynomial equals 1-(1-t/d)^3, so halfway gives b + 0.875c.
    /// </summary>
    internal static float outCubic(float t, float b, float c, float d)
    {
      float y = t / d;

      t = y;
      float tt = y * t;
      float ttt = tt * t;
      return b + c * (ttt + -3f * tt + 3f * t);
    }

    /// <summary>
    /// Quintic 6u^5-15u^4+10u^3 with u=t/d: it has zero slope at both ends and passes b + 0.5c at
    /// the midpoint.
    /// </summary>
    internal static float inOutQuintic(float t, float b, float c, float d)
    {
      float y = t / d;

      t = y;
      float tt = y * t;
      float ttt = tt * t;
      return b + c * (6f * ttt * tt + -15f * tt * tt + 10f * ttt);
    }

    internal static float noEasing(float t, float b, float c, float d)
    {
      t = t / d;
      return b + c * (t);
    }

    // Delta t
    private float mPrevTickTime;
    private float mLastTickTime;
    private float mStartTime;

    /// <summary>
    /// Stamps the current time into all three fields, so a mover ticked without start() runs from
    /// its construction time.
    /// </summary>
    protected Mover()
    {
      mStartTime = Time.time;
      mPrevTickTime = Time.time;
      mLastTickTime = Time.time;
    }

    protected virtual void discard()
    {
      // Used by interrupted floaters... When ejecting the player, he may have a half done jetpack,
      // but we want to just forget about it, we'll take up in the new mover
      mStartTime = Time.time - this.duration();
      // With the start backdated by one duration, endTime() lands on the current time, so setting
      // the tick times to now makes done() read true and totalSofar() clamp to 1.
      mPrevTickTime = Time.time;
      mLastTickTime = Time.time;
    }

    protected abstract float duration();
    protected abstract void doTick();

    internal void start()
    {
      start(Time.time);
    }

    /// <summary>
    /// Lets a chained mover begin at an exact earlier time, such as the previous mover's endTime(),
    /// instead of the current frame, so no time is lost between segments.
    /// </summary>
    internal void start(float pTime)
    {
      mStartTime = pTime;
      mPrevTickTime = pTime;
      mLastTickTime = pTime;
    }

    /// <summary>
    /// done() looks at the previous tick time, so the tick that first crosses the end still runs
    /// doTick with progress clamped to 1. Example: duration 0.3 starting at 0, with ticks at 0.28
    /// and 0.32; the 0.32 tick draws the final frame and the next tick does nothing.
    /// </summary>
    internal void tick()
    {
      mPrevTickTime = mLastTickTime;
      mLastTickTime = Time.time;
      if (!done())
      {
        doTick();
      }
    }

    protected virtual float ease(float t, float b, float c, float d)
    {
      return inCubic(t, b, c, d);
    }

    /// <summary>
    /// d is 1 because totalSofar() is already a 0..1 fraction; each component is eased separately
    /// with the same curve.
    /// </summary>
    protected Vector4 ease(Vector4 pStart, Vector4 pEndPostion)
    {
      Vector4 ease;
      float total = totalSofar();
      ease.x = this.ease(total, pStart.x, pEndPostion.x - pStart.x, 1);
      ease.y = this.ease(total, pStart.y, pEndPostion.y - pStart.y, 1);
      ease.z = this.ease(total, pStart.z, pEndPostion.z - pStart.z, 1);
      ease.w = this.ease(total, pStart.w, pEndPostion.w - pStart.w, 1);
      return ease;
    }

    protected Vector3 ease(Vector3 pStart, Vector3 pEndPostion)
    {
      Vector3 ease;
      float total = totalSofar();
      ease.x = this.ease(total, pStart.x, pEndPostion.x - pStart.x, 1);
      ease.y = this.ease(total, pStart.y, pEndPostion.y - pStart.y, 1);
      ease.z = this.ease(total, pStart.z, pEndPostion.z - pStart.z, 1);
      return ease;
    }

    internal float ease(float pStart, float pEndPostion)
    {
      return ease(totalSofar(), pStart, pEndPostion - pStart, 1);
    }

    protected float totalSofar()
    {
      float total = (mLastTickTime - mStartTime) / duration();
      total = total > 1 ? 1 : total;
      total = total < 0 ? 0 : total;
      return total;
    }

    /// <summary>
    /// Fraction of the duration since the previous tick, not clamped; e.g. 0.05 s between ticks
    /// over a 0.3 s duration gives about 0.167.
    /// </summary>
    protected float deltaTime()
    {
      return (mLastTickTime - mPrevTickTime) / duration();
    }

    /// <summary>
    /// Spreads a quarter turn over the duration, so deltas covering exactly one duration add up to
    /// π/2 radians.
    /// </summary>
    protected float radSinceLasttick()
    {
      return (float)(Mathf.PI / 2) * deltaTime();
    }

    /// <summary>
    /// Checks the previous tick rather than the latest one, so done() turns true one tick after
    /// isFinalTick().
    /// </summary>
    internal bool done()
    {
      return mPrevTickTime >= mStartTime + duration();
    }

    internal bool isFinalTick()
    {
      return mLastTickTime >= mStartTime + duration();
    }

    internal float endTime()
    {
      return mStartTime + duration();
    }

  }
}
